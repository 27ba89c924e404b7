// Small working replacement for DOTween (tweens, sequences, eases, run by the engine's frames): written from its callers in this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these eases exist here. DOTween's enum begins with Unset and Linear and has many more
    /// values, so numeric ease values and names such as Linear do not carry over.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        InCubic,
        OutCubic,
        InQuart,
        InOutQuart,
        OutSine,
        OutCirc,
        InBack,
        OutBack,
        OutBounce
    }

    /// <summary>
    /// DOTween also has WorldAxisAdd and LocalAxisAdd. Here any mode other than Fast rotates by the
    /// plain difference of the Euler angles.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool killed;
        private int cycle;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object unityObject = target as UnityEngine.Object;
                return !ReferenceEquals(unityObject, null) && unityObject == null;
            }
        }

        // Sets every value the tween drives to where it is at the given time since the tween's own start.
        internal void Goto(float time)
        {
            time -= delay;
            if (time < 0f)
            {
                return;
            }
            if (loops != 1 && duration > 0f)
            {
                int newCycle = (int)(time / duration);
                if (loops > 0 && newCycle >= loops)
                {
                    newCycle = loops - 1;
                }
                if (newCycle != cycle)
                {
                    // Each new loop finishes the last one and starts again from the start values.
                    Apply(duration);
                    cycle = newCycle;
                    Rewind();
                }
                time -= cycle * duration;
            }
            Apply(Math.Min(time, duration));
        }

        internal abstract void Apply(float time);

        internal abstract void Rewind();

        // Tweens play from the frame after they are made, so there is nothing left to start.
        public void Play()
        {
        }

        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            killed = true;
            DOTween.Remove(this);
            if (complete && loops >= 0)
            {
                Goto(FullDuration);
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> setter;
        private bool started;
        private bool done;

        internal Tweener(object target, float duration, Action startup, Action<float> setter)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setter = setter;
            DOTween.Add(this);
        }

        internal override void Apply(float time)
        {
            if (done || TargetDestroyed)
            {
                return;
            }
            if (!started)
            {
                // Start values are read when the tween first runs, after its delay.
                started = true;
                startup();
            }
            float t = duration > 0f ? time / duration : 1f;
            setter(DOTween.Evaluate(ease, t, overshoot));
            done = t >= 1f;
        }

        internal override void Rewind()
        {
            done = false;
        }
    }

    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();
        private float lastInsertTime;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        public Sequence Append(Tween tween)
        {
            return Insert(duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(lastInsertTime, tween);
        }

        public Sequence Insert(float time, Tween tween)
        {
            DOTween.Remove(tween);
            children.Add(new KeyValuePair<float, Tween>(time, tween));
            lastInsertTime = time;
            duration = Math.Max(duration, time + tween.FullDuration);
            return this;
        }

        internal override void Apply(float time)
        {
            foreach (KeyValuePair<float, Tween> child in children)
            {
                if (!child.Value.killed)
                {
                    child.Value.Goto(time - child.Key);
                }
            }
        }

        internal override void Rewind()
        {
            foreach (KeyValuePair<float, Tween> child in children)
            {
                child.Value.Rewind();
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenRunner runner;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// This only presizes one shared list to the sum of both numbers, while DOTween uses them
        /// to size separate tweener and sequence pools.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            tweens.Capacity = Math.Max(tweens.Count, tweenersCapacity + sequencesCapacity);
        }

        internal static void Add(Tween tween)
        {
            if (runner == null)
            {
                // A fresh engine (or none yet): tweens left from a previous run are dropped.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            if (!tweens.Contains(tween))
            {
                tweens.Add(tween);
            }
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target == target && !tween.killed)
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed)
                {
                    continue;
                }
                if (tween.TargetDestroyed)
                {
                    tween.killed = true;
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                tween.Goto(tween.elapsed);
                if (tween.elapsed >= tween.FullDuration && !tween.killed)
                {
                    tween.killed = true;
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }

        internal static float Evaluate(Ease ease, float t, float s)
        {
            float u = 1f - t;
            switch (ease)
            {
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - u * u * u;
                case Ease.InQuart: return t * t * t * t;
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * u * u * u * u;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - u * u);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: return 1f - u * u * ((s + 1f) * u - s);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return 1f - u * u;
            }
        }
    }

    // Advances every tween on each frame of the engine.
    internal class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
