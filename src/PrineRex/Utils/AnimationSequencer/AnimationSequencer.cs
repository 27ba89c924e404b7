/*
 * Runs AnimationSequence trees as coroutines on a singleton. RunSequence counts each started run.
 * When a run ends, the count drops, OnComplete is raised, and OnAllSequencesComplete is raised
 * once no runs remain. Each sequence is consumed as it plays: its queue is emptied and completed
 * is set at the end.
 */
using System.Collections;
using System.Collections.Generic;
using PrineRex.Utils.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Utils.AnimationSequencer
{
    public class AnimationSequencer : Singleton<AnimationSequencer>
    {
        public UnityAction OnComplete;
        public UnityAction OnAllSequencesComplete;

        private int sequenceCount;
        
        public void RunSequence(AnimationSequence sequence)
        {
            if (sequence == null) return;
            // The count covers every unfinished run, so OnAllSequencesComplete waits for it to
            // return to zero.
            sequenceCount ++;
            
            StartCoroutine(RunSequenceInternal(sequence));
        }

        private IEnumerator RunSequenceInternal(AnimationSequence sequence)
        {
            yield return StartCoroutine(RunSequenceCor(sequence));

            sequenceCount--;
            
            if (OnComplete != null) OnComplete();
            
            if (sequenceCount == 0 && OnAllSequencesComplete != null) OnAllSequencesComplete();
        }
        
        private IEnumerator RunSequenceCor(AnimationSequence sequence)
        {
            List<AnimationSequence> children = new List<AnimationSequence>();

            if (sequence != null)
            {
                // Parallel mode starts every item in the same frame. Child sequences run as
                // separate coroutines, and leaves run against this sequence's target.
                if (sequence.parallel)
                {
                    float duration = 0f;
                    while (sequence.Count > 0)
                    {
                        IAnimation animation = sequence.Dequeue();
                        AnimationSequence childSequence = animation as AnimationSequence;

                        if (childSequence != null)
                        {
                            StartCoroutine(RunSequenceCor(childSequence));
                            children.Add(childSequence);
                        }
                        else if (animation != null && sequence.target != null && sequence.target.gameObject != null)
                        {
                            // Leaves are skipped when the target is missing or destroyed, because
                            // Unity's null check also covers destroyed objects. For example,
                            // leaves of 0.3s and 0.5s make the wait 0.5s.
                            duration = Mathf.Max(duration, animation.Execute(sequence.target));

                        }
                    }

                    if (duration > 0)
                    {
                        yield return new WaitForSeconds(duration);
                    }
                }
                else
                {
                    while (sequence.Count > 0)
                    {
                        float duration = 0f;
                        IAnimation animation = sequence.Dequeue();

                        AnimationSequence childSequence = animation as AnimationSequence;

                        if (childSequence != null)
                        {
                            // Sequential mode waits for a child sequence to finish before the next
                            // item.
                            yield return StartCoroutine(RunSequenceCor(childSequence));
                        }
                        else if (animation != null && sequence.target != null && sequence.target.gameObject != null)
                        {
                            // Each leaf blocks for its returned duration, and zero or less moves
                            // on at once.
                            duration = animation.Execute(sequence.target);
                        }
                        
                        if (duration > 0)
                        {
                            yield return new WaitForSeconds(duration);
                        }
                    }
                }
            }

            // Only parallel runs fill children. This loop polls once per frame until every child
            // has set completed.
            while (children.Count > 0)
            {
                //remove children if completed
                for (int c = 0; c < children.Count; c++)
                {
                    if (children[c].completed)
                    {
                        children.RemoveAt(c);
                        // Step back after removal so the item shifted into this index is checked.
                        c -= 1;
                    }
                }
                yield return 0;
            }

            sequence.completed = true;
        }
    }
}
