/*
 * Logs NoCurrencyWindowShow whenever the shown window is exactly a NoCurrencyWindow; the base
 * class filters out every other window.
 */
using PrineRex.Marketplace;

namespace PrineRex.Analytics
{
    public class NoCurrencyWindowShowAnalyticsCommand : WindowAnalyticsCommand<NoCurrencyWindow>
    {
        #region Methods

        protected override void ExecuteOnWindow()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("NoCurrencyWindowShow"));
        }

        #endregion
    }
}
