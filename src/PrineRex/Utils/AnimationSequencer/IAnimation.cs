using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    /// <summary>
    /// Starts the animation on the target and returns how many seconds it takes.
    /// </summary>
    public interface IAnimation
    {
        float Execute(MonoBehaviour target);
    }
}
