/*
 * Fills the special pack button from the item EconomyModel picks, its IAP price and the no-ads
 * state, and buys that item on click. It refreshes on config changes, IAP initialization and ads
 * removal, and it detaches those listeners in OnRemove.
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
    public class SpecialShopItemButtonMediator : TapButtonMediator<SpecialShopItemButton>
    {
        [Inject] private EconomyModel economyModel;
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
            // The item comes from EconomyModel rather than from a config index, so it is fetched
            // again on each refresh.
            CurrencyShopItem item = economyModel.GetSpecialItem();
            // The no-ads label appears only if the item removes ads and the player still has them.
            view.SetData(item.id, item.count, item.noAds && !noAdsModel.NoAds, item.value);
            view.SetPriceString(iapModel.GetPriceString(view.ItemID));
        }

        protected override void OnClick()
        {
            // Uses the source set on this view, so separate placements of the button are reported
            // separately.
            AnalyticsDataHelper.iapSource = view.Source;
            iapModel.PurchaseProduct(view.ItemID);
        }
    }
}
