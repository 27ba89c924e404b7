/*
 * Logs LevelPackUnlocked with the pack ID and the unlock source currently stored in
 * AnalyticsDataHelper.
 */
using PrineRex.LevelPacks;

namespace PrineRex.Analytics
{
	public class LevelPackUnlockedAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private int packID;

		#region Methods

		public override void Execute()
		{
			// Pack 0 is never reported.
			if (packID == 0)
				return;

			analyticsService.LogEvent(AnalyticsEvent
				.Create("LevelPackUnlocked")
				.Parameter("packID", packID)
				.Parameter("source", AnalyticsDataHelper.packUnlockedSource.ToString())
			);
		}

		#endregion
	}
}
