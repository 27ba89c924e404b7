/*
 * Static entry point for haptic feedback, called without an instance.
 */
using UnityEngine;

namespace PrineRex.Haptic
{
    public static class HapticFeedback
    {
        public static void Trigger()
        {
        }
    }
}
