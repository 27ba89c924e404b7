/*
 * Leaf animation that does nothing and reports its delay, making a sequence wait. The sequencer
 * only runs it when the sequence has a live target.
 */
using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    public class DelayAnimation : IAnimation
    {
        private readonly float delay;

        public DelayAnimation(float delay)
        {
            this.delay = delay;
        }
        
        public float Execute(MonoBehaviour target)
        {
            return delay;
        }
    }
}
