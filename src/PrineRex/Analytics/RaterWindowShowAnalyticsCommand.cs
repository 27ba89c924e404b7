/*
 * Logs RaterWindowShow whenever the shown window is exactly a RaterWindow; the base class skips
 * every other window.
 */
using PrineRex.Rater;

namespace PrineRex.Analytics
{
    public class RaterWindowShowAnalyticsCommand : WindowAnalyticsCommand<RaterWindow>
    {
        #region Methods

        protected override void ExecuteOnWindow()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("RaterWindowShow"));
        }

        #endregion
    }
}
