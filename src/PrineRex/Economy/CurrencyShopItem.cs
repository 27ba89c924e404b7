/*
 * One shop entry, looked up by id. Consuming it adds count to the currency and, if noAds is set,
 * turns ads off.
 */
using System;
using JetBrains.Annotations;

namespace PrineRex.Economy
{
    [Serializable]
    public class CurrencyShopItem
    {
        [UsedImplicitly] public string id;
        [UsedImplicitly] public int count;
        [UsedImplicitly] public bool noAds;
        [UsedImplicitly] public float value;
    }
}
