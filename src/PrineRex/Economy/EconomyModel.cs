/*
 * Tracks the player's currency, hint usage and the cooldown on timed rewarded currency. These are
 * held in the IntPP, LongPP and BoolPP values keyed by Economy strings. Timestamps are file-time
 * ticks of 100 nanoseconds, which ToSeconds turns into seconds. Every balance change goes through
 * AddCurrency or TryUseCurrency, and both pass the signed change to OnCurrencyRefresh.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using PrineRex.Config;
using PrineRex.NoAds;
using PrineRex.PlayerPrefs;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;

namespace PrineRex.Economy
{
    [UsedImplicitly]
    public class EconomyModel
    {
        [Inject] private EconomyConfig economyConfig;
        [Inject] private NoAdsModel noAdsModel;

        public UnityEngine.Events.UnityAction<int> OnCurrencyRefresh;
        
        private readonly IntPP currency = new IntPP("Economy.Currency");  
        private readonly LongPP rewardedCurrencyTimestamp = new LongPP("Economy.RewardedCurrencyTimestamp");
        private readonly IntPP numHintsUsed = new IntPP("Economy.NumHintsUsed");
        private readonly BoolPP isNew = new BoolPP("Economy.IsNew", true);
        private const float ToSeconds = 1f / 10000000f;
        
        [PostConstruct]
        public void Init()
        {
            if (isNew)
            {
                // Back-dates the stamp so the first timed reward opens after
                // firstRewardedCurrencyDelay instead of a full cooldown. Example:
                // rewardedCurrencyTime 300 and a delay of 120 give a stamp 180 s in the past, so
                // RewardedTimeRemaining reads -180 + 300 = 120 s.
                rewardedCurrencyTimestamp.Value = GetCurrentTimestamp() - (long) (economyConfig.rewardedCurrencyTime / ToSeconds) + (long) (economyConfig.firstRewardedCurrencyDelay / ToSeconds);
                isNew.Value = false;
            }
        }

        public bool TryConsumeCurrencyShopItem(string itemID)
        {
            CurrencyShopItem item = economyConfig.GetCurrencyItem(itemID);
            if (item == null)
            {
                return false;
            }
            AddCurrency(item.count);
            if (item.noAds)
            {
                noAdsModel.SetNoAds();
            }
            return true;
        }

        public bool TryAddRewardedCurrency(bool isTimeLimited)
        {
            // Untimed rewards skip the cooldown check and leave the stamp untouched.
            if (isTimeLimited && RewardedTimeRemaining > 0)
            {
                return false;
            }
            AddCurrency(economyConfig.rewardedCurrencyAmount);
            if (isTimeLimited)
            {
                rewardedCurrencyTimestamp.Value = GetCurrentTimestamp();
            }
            return true;
        }

        /// <summary>
        /// Subtracts the seconds elapsed since the stamp from the cooldown, floored at 0. Right
        /// after a timed claim it equals rewardedCurrencyTime.
        /// </summary>
        public float RewardedTimeRemaining =>
            Mathf.Max(0, (rewardedCurrencyTimestamp - GetCurrentTimestamp()) * ToSeconds + economyConfig.rewardedCurrencyTime);

        /// <summary>
        /// The int overload of Range excludes the upper bound, so every index is valid; the list
        /// must not be empty.
        /// </summary>
        public CurrencyShopItem GetSpecialItem() =>
            economyConfig.SpecialItems[UnityEngine.Random.Range(0, economyConfig.SpecialItems.Count)];
            
        public bool TryUseHint()
        {
            if (TryUseCurrency(economyConfig.GetHintPrice(numHintsUsed)))
            {
                // The count rises only when the hint was paid for, so the next price moves up the
                // ladder.
                numHintsUsed.Value++;
                return true;
            }
            return false;
        }

        public int GetHintPrice() =>
            economyConfig.GetHintPrice(numHintsUsed); 
        
        public void AddCurrency(int amount)
        {
            currency.Value += amount;
            OnCurrencyRefresh.Dispatch(amount);
        }

        public bool TryUseCurrency(int amount)
        {
            // An insufficient balance returns false with no change. For example, holding 10
            // against a price of 15 fails.
            if ((int) currency >= amount)
            {
                currency.Value -= amount;
                OnCurrencyRefresh.Dispatch(-amount);
                return true;
            }
            return false;
        }

        public int CurrencyAmount => currency;

        private long GetCurrentTimestamp() =>
            DateTime.Now.ToFileTimeUtc();
    }
}
