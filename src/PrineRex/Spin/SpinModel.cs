/*
 * Decides spin outcomes and tracks when spins are available. GetPrizeIndex picks the prize and
 * remembers it along with whether the spin is daily: it uses the fixed sequence while fewer prizes
 * have been collected than that sequence is long, then weighted random. ClaimPrize pays that
 * remembered prize and records the claim, so for each spin the two must be called in that order.
 * Counters live in IntPP and BoolPP fields under named keys; the first-daily-spin timestamp lives
 * only in memory.
 */
using System;
using JetBrains.Annotations;
using PrineRex.Ads;
using PrineRex.Economy;
using PrineRex.FTUE;
using PrineRex.Utils.Math;
using UnityEngine;
using PP = PrineRex.PlayerPrefs;

namespace PrineRex.Spin
{
    [UsedImplicitly]
    public class SpinModel
    {
        [Inject]
        private SpinConfig spinConfig;
        
        [Inject]
        private EconomyModel economyModel;

        [Inject]
        private IAdsModel adsModel;

        [Inject]
        private FTUEModel ftueModel;

        /// <summary>
        /// Set only in Init; when it stays 0, TimeToNextDailySpin returns 0 and the daily spin is
        /// available at once.
        /// </summary>
        private bool isDailySpin;
        private int lastPrizeIndex;
        private float dailySpinEnableTimestamp;

        private readonly PP.IntPP prizesCollected = new PP.IntPP("Spin.PrizesCollected", 0);
        private readonly PP.IntPP dailySpinClaimDay = new PP.IntPP("Spin.DailySpinClaimDay", -1);
        private readonly PP.IntPP numLevelSpins = new PP.IntPP("Spin.NumLevelSpins", 0);
        private readonly PP.BoolPP isNew = new PP.BoolPP("Spin.IsNew", true);

        [PostConstruct]
        public void Init()
        {
            // The first-spin delay applies only while the flag reads true, and the flag is cleared
            // immediately, so later Init calls skip it.
            if (isNew)
            {
                dailySpinEnableTimestamp = Time.realtimeSinceStartup + spinConfig.firstDailySpinDelay;
                isNew.Value = false;
            }
        }

        public int GetPrizeIndex(bool isDailySpin)
        {
            this.isDailySpin = isDailySpin;
            // With two ftueIndices, the first two collected prizes use entries 0 and 1, and the
            // third onward is random. The count rises only on claim, so an unclaimed spin repeats
            // the same fixed index.
            if (prizesCollected < spinConfig.ftueIndices.Count)
            {
                lastPrizeIndex = spinConfig.ftueIndices[prizesCollected];
            }
            else
            {
                lastPrizeIndex = GetRandomizer().GetRandom();
            }
            return lastPrizeIndex;
        }

        public void ClaimPrize()
        {
            economyModel.AddCurrency(spinConfig.prizes[lastPrizeIndex].prize);
            if (isDailySpin)
            {
                dailySpinClaimDay.Value = CurrentDayOfYear;
            }
            else
            {
                numLevelSpins.Value++;
            }

            prizesCollected.Value++;
        }

        public void DoublePrize()
        {
            economyModel.AddCurrency(spinConfig.prizes[lastPrizeIndex].prize);
        }

        public bool IsDailySpinAvailable
        {
            get { return TimeToNextDailySpin <= 0f; }
        }

        public float TimeToNextDailySpin
        {
            get
            {
                // Before today's claim it counts down the first-spin delay; after a claim it waits
                // until local midnight, for example 3600 seconds at 23:00.
                if (dailySpinClaimDay != CurrentDayOfYear)
                {
                    return Mathf.Max(0f, dailySpinEnableTimestamp - Time.realtimeSinceStartup);
                }

                var endOfDay = DateTime.Today + TimeSpan.FromDays(1.0);
                float timeToEndofDay = (float)(endOfDay - DateTime.Now).TotalSeconds;
                return Mathf.Max(timeToEndofDay, 0f);
            }
        }

        public bool IsLevelSpinAvailable
        {
            get
            {
                // A new random number is rolled on each read, so two reads can disagree.
                bool chancePassed = UnityEngine.Random.Range(0f, 1f) < spinConfig.levelSpinProbability;
                bool spinsAvailable = IsLevelSpinFree || adsModel.CanShow(AdPlacement.LevelSpin, false);
                bool noFTUE = !ftueModel.IsFTUE;
                return chancePassed && spinsAvailable && noFTUE;
            }
        }

        public bool IsLevelSpinFree { get { return numLevelSpins < spinConfig.numFreeLevelSpins; } }

        private ModularRandomizer<int> GetRandomizer()
        {
            ModularRandomizer<int> randomizer = new ModularRandomizer<int>();
            for (int i = 0; i < spinConfig.prizes.Count; i++)
            {
                // Adds every prize index with its configured weight.
                randomizer.Add(i, 1, spinConfig.prizes[i].weight, 0f, false, false);
            }
            randomizer.Initialize();
            return randomizer;
        }

        private int CurrentDayOfYear
        {
            get { return DateTime.Now.DayOfYear; }
        }
    }
}
