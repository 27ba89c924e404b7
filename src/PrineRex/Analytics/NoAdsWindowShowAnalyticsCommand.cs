/*
 * Logs NoAdsWindowShow whenever the shown window is exactly a NoAdsWindow; the base class filters
 * out other windows.
 */
using PrineRex.NoAds;

namespace PrineRex.Analytics
{
    public class NoAdsWindowShowAnalyticsCommand : WindowAnalyticsCommand<NoAdsWindow>
    {
        #region Methods

		protected override void ExecuteOnWindow()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("NoAdsWindowShow"));
        }

        #endregion
    }
}
