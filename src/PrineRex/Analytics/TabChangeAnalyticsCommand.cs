/*
 * Logs TabChange from the last recorded tab to the new one, and keeps the event away from Unity.
 */
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.Analytics
{

	public class TabChangeAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private TabType newTab;

		#region Methods

		public override void Execute()
		{
			// previousTab starts as Gameplay, so showing Gameplay first logs nothing, and showing
			// the same tab again is never logged.
			if (AnalyticsDataHelper.previousTab != newTab)
			{
				analyticsService.LogEvent(AnalyticsEvent.Create("TabChange")
					.Parameter("from", AnalyticsDataHelper.previousTab.ToString())
					.Parameter("to", newTab.ToString())
					.DontLogTo("unity"));
			}
			// Updated even when nothing was logged.
			AnalyticsDataHelper.previousTab = newTab;
		}

		#endregion
	}
}
