/*
 * Extension methods for UnityAction with zero to three arguments, so callers can fire a delegate
 * field without writing their own null check.
 */
using UnityEngine.Events;

namespace PrineRex.Utils.Extensions
{
    /// <summary>
    /// Invokes an action only when something listens.
    /// </summary>
    public static class UnityActionExtensions
    {
        /// <summary>
        /// A null delegate, meaning nothing has subscribed, returns quietly. An exception thrown by
        /// a listener still propagates.
        /// </summary>
        public static void Dispatch(this UnityAction action)
        {
            if (action != null)
                action();
        }

        public static void Dispatch<T>(this UnityAction<T> action, T arg)
        {
            if (action != null)
                action(arg);
        }

        public static void Dispatch<T1, T2>(this UnityAction<T1, T2> action, T1 arg1, T2 arg2)
        {
            if (action != null)
                action(arg1, arg2);
        }

        public static void Dispatch<T1, T2, T3>(this UnityAction<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
        {
            if (action != null)
                action(arg1, arg2, arg3);
        }
    }
}
