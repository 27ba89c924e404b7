/*
 * Decides when the rate prompt may appear and keeps its state in player prefs. The prompt is
 * allowed at most once per day of the year, up to the configured number of tries, only after
 * enough completed levels, and never after rate was clicked. TryShowRater checks these rules, asks
 * the service to show the prompt, then increments the try count and stores today's day.
 */
using JetBrains.Annotations;
using System;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;

namespace PrineRex.Rater
{
	[UsedImplicitly]
	public class RaterModel
	{
		[Inject]
		private LevelPacksModel levelPacksModel;
		[Inject]
		private RaterConfig raterConfig;
		[Inject]
		private IRaterService raterService;

		private readonly BoolPP rateClicked = new BoolPP("Rater.RateClicked");
		private readonly IntPP tryCount = new IntPP("Rater.TryCount");
		private readonly IntPP showDay = new IntPP("Rater.ShowDay");


		public bool CanShow
		{
			get { return !rateClicked && showDay != CurrentDayOfYear && tryCount < raterConfig.maxTryCount && !(levelPacksModel.NumCompletedLevels() < raterConfig.minLevelsCompleted); }
		}

		public bool TryShowRater()
		{
			if (!CanShow)
				return false;

			raterService.ShowRater();
			tryCount.Value++;
			showDay.Value = CurrentDayOfYear;

			return true;
		}

		public void RateClicked()
		{
			raterService.RateClicked();
			rateClicked.Value = true;
		}

		private static int CurrentDayOfYear
		{
			// Day of year repeats every year, so a prompt shown on the same date a year later
			// counts as already shown that day.
			get { return DateTime.Now.DayOfYear; }
		}
	}
}
