/*
 * Keeps one currency pack button in step with its config entry, its IAP price and the player's
 * no-ads state, and starts the purchase on click. Config changes, IAP initialization and ads
 * removal each rerun Refresh, and the listeners added in OnRegister are removed again in OnRemove.
 */
using PrineRex.Ads;
using PrineRex.Analytics;
using PrineRex.Config;
using PrineRex.Economy;
using PrineRex.IAP;
using PrineRex.NoAds;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;

namespace PrineRex.Marketplace
{
    public class CurrencyShopItemButtonMediator : TapButtonMediator<CurrencyShopItemButton>
    {
        [Inject] private EconomyConfig economyConfig;
        [Inject] private IAPModel iapModel;
        [Inject] private IAPInitializedSignal iapInitialized;
        [Inject] private NoAdsModel noAdsModel;
        [Inject] private AdsRemovedSignal adsRemoved;

        public override void OnRegister()
        {
            economyConfig.OnChanged += OnConfigChanged;
            iapInitialized.AddListener(OnIAPInitialized);
            adsRemoved.AddListener(OnAdsRemoved);

            base.OnRegister();
            Refresh();
        }

        public override void OnRemove()
        {
            economyConfig.OnChanged -= OnConfigChanged;
            iapInitialized.RemoveListener(OnIAPInitialized);
            adsRemoved.RemoveListener(OnAdsRemoved);
            base.OnRemove();
        }

        private void OnConfigChanged(AbstractConfig config)
        {
            Refresh();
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
            CurrencyShopItem item = economyConfig.CurrencyItems[view.Index];
            // The no-ads label shows only when the pack includes ads removal and the player does
            // not have it yet.
            view.SetData(item.id, item.count, item.noAds && !noAdsModel.NoAds, item.value);

            // Reads the id that SetData stored just above, so SetData must run first; the price is
            // fetched again once IAP initializes.
            view.SetPriceString(iapModel.GetPriceString(view.ItemID));
        }

        protected override void OnClick()
        {
            // The static analytics source is set before the purchase starts, so the purchase is
            // attributed to the marketplace.
            AnalyticsDataHelper.iapSource = IAPSource.Marketplace;
            iapModel.PurchaseProduct(view.ItemID);
        }
    }
}
