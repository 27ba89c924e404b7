/*
 * Runs after each completed ad and offers the no-ads window only after interstitial placements
 * whose result is anything other than Failed. NoAdsModel still applies its own limits.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.NoAds
{
    public class TryShowNoAdsWindowCommand : TapCommand
    {
        [Inject] private AdResultData adResultData;
        [Inject] private NoAdsModel noAdsModel;

        public override void Execute()
        {
            if (adResultData.placement.IsInterstitial() && adResultData.result != AdResult.Failed)
            {
                noAdsModel.TryShowWindow();
            }
        }
    }
}
