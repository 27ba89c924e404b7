/*
 * Logs GameStart with the loaded pack and level IDs and the audio toggles, then stamps the start
 * time that GameEnd's time parameter is measured from.
 */
using PrineRex.Audio;
using PrineRex.Gameplay;
using PrineRex.Tab;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Analytics
{
	public class GameStartAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private Tuple<int, int> level;
		[Inject]
		private AudioSettingsModel audioSettingsModel;

		#region Methods

		public override void Execute()
		{
			// DontLogTo("unity") keeps this event out of UnityAnalyticsService only.
			analyticsService.LogEvent(AnalyticsEvent
				.Create("GameStart")
				.Parameter("packID", level.first)
				.Parameter("levelID", level.second)
				.Parameter("music", audioSettingsModel.MusicEnabled)
				.Parameter("sfx", audioSettingsModel.SfxEnabled)
				.DontLogTo("unity"));
			AnalyticsDataHelper.gameStartTimestamp = Time.realtimeSinceStartup;
		}

		#endregion
	}
}
