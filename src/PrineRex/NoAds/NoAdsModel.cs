/*
 * Tracks whether ads have been removed and decides when to offer the remove-ads window, keeping
 * its three values in PlayerPrefs. TryShowWindow shows the window at most once per day of year and
 * at most config.maxTryCount times, and only once enough levels are completed. SetNoAds records
 * the purchase and dispatches AdsRemovedSignal.
 */
using System;
using JetBrains.Annotations;
using PrineRex.Ads;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;
using PrineRex.Windows;

namespace PrineRex.NoAds
{
    [UsedImplicitly]
    public class NoAdsModel
    {
        [Inject] private NoAdsConfig config;
        [Inject] private AdsRemovedSignal adsRemoved;
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private WindowFactory windowFactory;

        private readonly BoolPP noAds = new BoolPP("NoAds.NoAds");

        private readonly IntPP tryCount = new IntPP("NoAds.TryCount");
        private readonly IntPP showDay = new IntPP("NoAds.ShowDay");

        /// <summary>
        /// The PP fields convert implicitly to their values, so each check reads PlayerPrefs
        /// directly.
        /// </summary>
        public bool CanShow => !NoAds &&
            showDay != CurrentDayOfYear &&
            tryCount < config.maxTryCount &&
            levelPacksModel.NumCompletedLevels() >= config.minLevelsCompleted;

        public bool TryShowWindow()
        {
            if (!CanShow)
                return false;

            windowFactory.CreateWindow<NoAdsWindow>().Show();

            ++tryCount.Value;
            showDay.Value = CurrentDayOfYear;

            return true;
        }

        public void SetNoAds()
        {
            noAds.Value = true;
            adsRemoved.Dispatch();
        }

        public bool NoAds => noAds;

        private static int CurrentDayOfYear => DateTime.Now.DayOfYear;
    }
}
