/*
 * Polls the spin model every frame to enable the daily spin button and update its countdown. On
 * click it logs an analytics event and opens the spin window.
 */
using PrineRex.Analytics;
using PrineRex.Spin;
using PrineRex.Strange;

namespace PrineRex.Marketplace
{
    public class DailyShopItemButtonMediator : TapButtonMediator<DailyShopItemButton>
    {
        [Inject] private ShowSpinWindowSignal showSpinWindow;
        [Inject] private SpinModel spinModel;
        [Inject] private IAnalyticsService analyticsService;

        private void Update()
        {
            view.Interactable = spinModel.IsDailySpinAvailable;
            view.SetTime(spinModel.TimeToNextDailySpin);
        }

        protected override void OnClick()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("DailySpinClick"));
            showSpinWindow.Dispatch(true);
        }
    }
}
