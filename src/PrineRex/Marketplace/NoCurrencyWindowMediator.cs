/*
 * Closes the NoCurrencyWindow as soon as the player's currency goes up. Decreases and zero changes
 * leave it open.
 */
using PrineRex.Economy;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Marketplace
{
    public class NoCurrencyWindowMediator : TapMediator<NoCurrencyWindow>
    {
        [Inject] private EconomyModel economyModel;
        [Inject] private WindowModel windowModel;

        public override void OnRegister()
        {
            economyModel.OnCurrencyRefresh += OnCurrencyRefresh;
        }

        public override void OnRemove()
        {
            economyModel.OnCurrencyRefresh -= OnCurrencyRefresh;
        }

        private void OnCurrencyRefresh(int change)
        {
            if(change > 0)
            {
                windowModel.Hide(view);
            }
        }
    }
}
