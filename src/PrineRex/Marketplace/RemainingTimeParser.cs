/*
 * Formats a countdown as hours, minutes and seconds after rounding up to whole seconds. For
 * example 3725.2 becomes 3726, which gives "1h 2m 6s "; the hours part is left out when it is
 * zero.
 */
using UnityEngine;

namespace PrineRex.Marketplace
{
    public static class RemainingTimeParser
    {
        public static string Parse(float secondsRemaining)
        {
            int seconds = Mathf.CeilToInt(secondsRemaining);
            int minutes = Mathf.FloorToInt((seconds / 60f) % 60);
            int hours = Mathf.FloorToInt(seconds / 3600f);
            seconds = Mathf.RoundToInt(seconds % 60);

            string result = string.Empty;
            if(hours > 0)
            {
                result += hours + "h ";
            }
            result += minutes + "m ";
            result += seconds + "s ";

            return result;
        }
    }
}
