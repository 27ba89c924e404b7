/*
 * Fills a no-ads window button with the price of the product that its withCurrency flag picks; for
 * the bundle it also shows the currency count and the promo value. On click it buys that same
 * product, and the price is refreshed once IAP initializes.
 */
using PrineRex.Analytics;
using PrineRex.IAP;
using PrineRex.Strange;

namespace PrineRex.NoAds
{
    public class NoAdsWindowButtonMediator : TapButtonMediator<NoAdsWindowButton>
    {
        [Inject] private IAPModel iapModel;
        [Inject] private NoAdsConfig noAdsConfig;
        [Inject] private IAPInitializedSignal iapInitialized;

        public override void OnRegister()
        {
            iapInitialized.AddListener(OnIAPInitialized);
            base.OnRegister();
            Refresh();
        }

        public override void OnRemove()
        {
            iapInitialized.RemoveListener(OnIAPInitialized);
            base.OnRemove();
        }

        protected override void OnClick()
        {
            // The source is fixed to the no-ads window, whichever variant was tapped.
            AnalyticsDataHelper.iapSource = IAPSource.NoAdsWindow;
            if (view.withCurrency)
            {
                iapModel.PurchaseProduct(noAdsConfig.removeAdsWithCurrency.id);
            }
            else
            {
                iapModel.PurchaseProduct(noAdsConfig.removeAdsID);
            }
        }

        private void OnIAPInitialized()
        {
            Refresh();
        }

        private void Refresh()
        {
            if (view.withCurrency)
            {
                view.SetPrice(iapModel.GetPriceString(noAdsConfig.removeAdsWithCurrency.id));
                // For example, a bundle count of 500 shows "+500".
                view.SetCurrencyAmount(noAdsConfig.removeAdsWithCurrency.count);
                view.SetValue(noAdsConfig.removeAdsWithCurrency.value);
            }
            else
            {
                view.SetPrice(iapModel.GetPriceString(noAdsConfig.removeAdsID));
            }
        }
    }
}
