using System.Globalization;
using UnityEngine;

namespace PrineRex.Utils.Tools
{
    public static class Geo
    {
        /// <summary>
        /// Logs the device's region, the player's country as far as the app can tell.
        /// </summary>
        public static void Initialize()
        {
            Debug.Log("[Geo] Region: " + RegionInfo.CurrentRegion.TwoLetterISORegionName);
        }
    }
}
