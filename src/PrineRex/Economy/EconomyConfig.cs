/*
 * Designer-set economy values: the shop item lists, the rewarded-currency amount and timing in
 * seconds, and a hint price ladder indexed by how many hints have been used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Economy
{
    [CreateAssetMenu(fileName = "EconomyConfig", menuName = "PrineRex/EconomyConfig")]    
    public class EconomyConfig : AbstractConfig
    {
        [SerializeField] private List<CurrencyShopItem> currencyItems;
        [SerializeField] private List<CurrencyShopItem> specialItems;

        [Space]
        public int rewardedCurrencyAmount;
        public float rewardedCurrencyTime;
        public float firstRewardedCurrencyDelay = 60 * 2;
        
        [Space] 
        [SerializeField] private List<int> hintPrices;
        
        public List<CurrencyShopItem> CurrencyItems => currencyItems;
        public List<CurrencyShopItem> SpecialItems => specialItems;

        /// <summary>
        /// Currency items are searched before special items, so a duplicate id resolves to the
        /// currency item. Unknown ids give null.
        /// </summary>
        public CurrencyShopItem GetCurrencyItem(string itemID)
        {
            foreach (var item in currencyItems)
            {
                if(item.id == itemID)
                {
                    return item;
                }
            }
            foreach (var item in specialItems)
            {
                if (item.id == itemID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Out-of-range counts fall back to the last price. Example with prices 10, 20 and 30: 0
        /// gives 10, 5 gives 30 and -1 gives 30. An empty list makes Last throw.
        /// </summary>
        public int GetHintPrice(int numHintsUsed)
        {
            if(numHintsUsed >= 0 && numHintsUsed < hintPrices.Count)
            {
                return hintPrices[numHintsUsed];
            }
            return hintPrices.Last();
        }
    }
}
