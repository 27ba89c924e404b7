// Stand-in for the Unity engine's player loop (Time, coroutines, yield instructions, Invoke), advanced by the host through Simulation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Simulation
    {
        public static void Reset()
        {
            Runtime.Clear();
            Coroutines.running.Clear();
            Invokes.list.Clear();
            Resources.cache.Clear();
            SceneManagement.SceneManager.Clear();
            Input.Clear();
            Time.Clear();
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            Runtime.inFrame = true;
            try
            {
                Time.Begin(deltaTime);
                Input.BeginFrame();
                foreach (var mb in Runtime.behaviours.ToArray())
                    if (!mb.destroyed && mb.onEnabled && !mb.started) { mb.started = true; Runtime.Send(mb, "Start"); }
                foreach (var mb in Runtime.behaviours.ToArray())
                    if (!mb.destroyed && mb.onEnabled && mb.started) Runtime.Send(mb, "Update");
                Invokes.Run();
                Coroutines.Run(false);
                foreach (var mb in Runtime.behaviours.ToArray())
                    if (!mb.destroyed && mb.onEnabled && mb.started) Runtime.Send(mb, "LateUpdate");
                Coroutines.Run(true);
                Runtime.DestroyPending();
                SceneManagement.SceneManager.EndOfFrame();
                Runtime.DestroyPending();
            }
            finally { Runtime.inFrame = false; }
        }

        public static void Advance(float seconds, float deltaTime = 1f / 60f)
        {
            for (float left = seconds; left > 1e-6f; left -= deltaTime) Step(Math.Min(deltaTime, left));
        }

        public static void SetFocus(bool focus)
        {
            foreach (var mb in Runtime.behaviours.ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy) Runtime.Send(mb, "OnApplicationFocus", focus);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        /// <summary>
        /// This is internal here, though Unity's Time.frameCount is public.
        /// </summary>
        internal static int frameCount { get; private set; }

        internal static void Begin(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += dt;
            timeSinceLevelLoad += dt;
            // This grows by the simulated step, unlike Unity, where it follows the real clock.
            realtimeSinceStartup += dt;
        }

        internal static void Clear()
        {
            time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
            frameCount = 0;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, root = routine };
            c.stack.Push(routine);
            running.Add(c);
            Resume(c);
            return c;
        }

        internal static void Stop(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (var c in running) if (c.owner == (object)mb && (routine == null || c.root == routine)) c.done = true;
        }

        static void Resume(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = y;
                c.frame = Time.frameCount + (y is WaitForEndOfFrame && Runtime.inFrame && !inEndOfFrame ? 0 : 1);
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        static bool inEndOfFrame;

        internal static void Run(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (var c in running.ToArray())
            {
                if (c.done || Time.frameCount < c.frame || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                bool ready = c.wait switch
                {
                    WaitForSeconds _ => Time.time >= c.until - 1e-5f,
                    AsyncOperation op => op.isDone,
                    Coroutine other => other.done,
                    _ => true
                };
                if (ready) Resume(c);
            }
            inEndOfFrame = false;
            running.RemoveAll(c => c.done);
        }
    }

    internal static class Invokes
    {
        internal class Call { public MonoBehaviour mb; public string name; public float at; public bool cancelled; }
        internal static readonly List<Call> list = new List<Call>();

        internal static void Add(MonoBehaviour mb, string name, float time) =>
            list.Add(new Call { mb = mb, name = name, at = Time.time + time });

        internal static void Cancel(MonoBehaviour mb, string name)
        {
            foreach (var c in list) if (c.mb == (object)mb && (name == null || c.name == name)) c.cancelled = true;
            list.RemoveAll(c => c.cancelled);
        }

        internal static void Run()
        {
            foreach (var c in list.ToArray())
            {
                if (c.cancelled || Time.time < c.at - 1e-5f) continue;
                if (c.mb.destroyed) { c.cancelled = true; continue; }
                c.cancelled = true;
                Runtime.Send(c.mb, c.name);
            }
            list.RemoveAll(c => c.cancelled);
        }
    }
}
