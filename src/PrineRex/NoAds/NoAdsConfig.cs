/*
 * Config asset for removing ads. It holds the product ids for the plain offer and the
 * currency-bundle offer, plus the try cap and the level threshold that NoAdsModel.CanShow checks.
 */
using PrineRex.Config;
using PrineRex.Economy;
using UnityEngine;

namespace PrineRex.NoAds
{
    [CreateAssetMenu(fileName = "NoAdsConfig.asset", menuName = "PrineRex/NoAdsConfig")]
    public class NoAdsConfig : AbstractConfig
    {
        [Space]
        public string removeAdsID;
        public CurrencyShopItem removeAdsWithCurrency;
        [Space]
        public int maxTryCount;
        public int minLevelsCompleted;
    }
}
