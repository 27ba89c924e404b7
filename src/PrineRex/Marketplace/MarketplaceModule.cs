/*
 * Registers the marketplace bindings. Each view type listed here is paired with the mediator that
 * the mediation binder attaches to it, covering the currency, rewarded, special and daily shop
 * buttons and the NoCurrencyWindow.
 */
using PrineRex.Strange;

namespace PrineRex.Marketplace
{
    public class MarketplaceModule : ContextModule
    {
        public override void MapBindings()
        {
            mediationBinder.BindView<CurrencyShopItemButton>().ToMediator<CurrencyShopItemButtonMediator>();
            mediationBinder.BindView<RewardedShopItemButton>().ToMediator<RewardedShopItemButtonMediator>();
            mediationBinder.BindView<SpecialShopItemButton>().ToMediator<SpecialShopItemButtonMediator>();
            mediationBinder.BindView<DailyShopItemButton>().ToMediator<DailyShopItemButtonMediator>();
            mediationBinder.BindView<NoCurrencyWindow>().ToMediator<NoCurrencyWindowMediator>();
        }
    }
}
