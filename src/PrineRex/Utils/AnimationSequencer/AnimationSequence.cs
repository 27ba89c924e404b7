/*
 * Queue of animations that is itself an IAnimation, so sequences can nest. The sequencer dequeues
 * its items, running them one after another or, when parallel, all at once against target. It sets
 * completed once a run finishes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    public class AnimationSequence : Queue<IAnimation>, IAnimation
    {
        public readonly MonoBehaviour target;
        public readonly bool parallel;
        public bool completed;

        public AnimationSequence(MonoBehaviour target = null, bool parallel = false)
        {
            this.target = target;
            this.parallel = parallel;
        }

        public AnimationSequence(bool parallel)
        {
            target = null;
            this.parallel = parallel;
        }
        
        public float Execute(MonoBehaviour target)
        {
            // The sequencer runs nested sequences directly, so this reports no duration.
            return 0f;
        }

        public T GetTarget<T>() where T : MonoBehaviour
        {
            return target as T;
        }
        
        public AnimationSequence Add(IAnimation animation)
        {
            // Returns the sequence so Add calls can be chained.
            Enqueue(animation);
            return this;
        }
    }
}
