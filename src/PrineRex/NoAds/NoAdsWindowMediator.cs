/*
 * Closes any open NoAdsWindow when AdsRemovedSignal fires, so the offer disappears as soon as ads
 * are removed.
 */
using PrineRex.Ads;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.NoAds
{
    public class NoAdsWindowMediator : TapMediator<NoAdsWindow>
    {
        [Inject] private AdsRemovedSignal adsRemoved;
        [Inject] private WindowModel windowModel;

        public override void OnRegister()
        {
            adsRemoved.AddListener(OnAdsRemoved);
        }

        public override void OnRemove()
        {
            adsRemoved.RemoveListener(OnAdsRemoved);
        }

        private void OnAdsRemoved()
        {
            windowModel.Hide<NoAdsWindow>();
        }
    }
}
