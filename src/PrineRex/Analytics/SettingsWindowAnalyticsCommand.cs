/*
 * Logs SettingsWindowShow with the current tab when the shown window is exactly a SettingsWindow;
 * other windows are skipped.
 */
using PrineRex.Settings;
using PrineRex.Tab;

namespace PrineRex.Analytics
{
	public class SettingsWindowAnalyticsCommand : WindowAnalyticsCommand<SettingsWindow>
	{
		#region Fields

		[Inject]
		private TabModel tabModel;

		#endregion

		#region Methods

		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("SettingsWindowShow")
			            .Parameter("tab", tabModel.currentTab.ToString()));
		}

		#endregion
	}
}
