/*
 * Typed base for leaf animations. The target is cast with as, so a target of another type arrives
 * as null.
 */
using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    public abstract class BaseAnimation<T> : IAnimation where T : MonoBehaviour
    {
        public float Execute(MonoBehaviour target)
        {
            return Execute(target as T);
        }

        protected abstract float Execute(T target);
    }
}
