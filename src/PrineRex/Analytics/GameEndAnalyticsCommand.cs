/*
 * Logs GameEnd when a level is won, with pack, level, star counts, audio toggles and the seconds
 * since GameStartAnalyticsCommand stamped the start.
 */
using PrineRex.Audio;
using PrineRex.Gameplay;
using strange.extensions.command.impl;

namespace PrineRex.Analytics
{
	public class GameEndAnalyticsCommand : AnalyticsCommand
	{
		#region Fields

		[Inject]
		private GameplayWinData winData;
		[Inject]
		private AudioSettingsModel audioSettingsModel;

		#endregion

		#region Methods

		public override void Execute()
		{
			// For example, a start stamped at 12.5 s and a win at 80 s give a time of 67.5.
			analyticsService.LogEvent(AnalyticsEvent.Create("GameEnd")
				.Parameter("packID", winData.packID)
				.Parameter("levelID", winData.levelID)
				.Parameter("totalStars", winData.totalStars)
				.Parameter("stars", winData.stars)
				.Parameter("music", audioSettingsModel.MusicEnabled)
				.Parameter("sfx", audioSettingsModel.SfxEnabled)
				.Parameter("time", AnalyticsDataHelper.GameTime));
		}

		#endregion
	}
}
