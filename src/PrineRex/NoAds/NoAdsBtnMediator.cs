/*
 * Shows the remove-ads product price on the button, hides the button once ads are removed, and
 * starts the remove-ads purchase on click, tagged with the view's source.
 */
using PrineRex.Ads;
using PrineRex.Analytics;
using PrineRex.IAP;
using PrineRex.Strange;

namespace PrineRex.NoAds
{
    public class NoAdsBtnMediator : TapButtonMediator<NoAdsBtn>
    {
        [Inject] private NoAdsModel noAdsModel;
        [Inject] private AdsRemovedSignal adsRemoved;
        [Inject] private IAPModel iapModel;
        [Inject] private NoAdsConfig noAdsConfig;
        [Inject] private IAPInitializedSignal iapInitialized;

        public override void OnRegister()
        {
            // Refresh runs before the listeners are added, so a player who has already removed ads
            // sees the button hidden at once.
            Refresh();
            adsRemoved.AddListener(OnAdsRemoved);
            iapInitialized.AddListener(OnIAPInitialized);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            adsRemoved.RemoveListener(OnAdsRemoved);
            iapInitialized.RemoveListener(OnIAPInitialized);
            base.OnRemove();
        }

        protected override void OnClick()
        {
            AnalyticsDataHelper.iapSource = view.Source;
            iapModel.PurchaseProduct(noAdsConfig.removeAdsID);
        }

        private void OnIAPInitialized()
        {
            Refresh();
        }

        private void OnAdsRemoved()
        {
            Refresh();
        }

        private void Refresh()
        {
            if (noAdsModel.NoAds)
            {
                // Refresh only ever hides the button and never turns it back on; the price is
                // still updated either way.
                view.gameObject.SetActive(false);
            }
            view.SetPrice(iapModel.GetPriceString(noAdsConfig.removeAdsID));
        }
    }
}
