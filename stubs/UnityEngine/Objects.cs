// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject): components, activation and message methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        internal string objName = "";

        public string name
        {
            get => this is Component c ? c.go.objName : objName;
            set { if (this is Component c) c.go.objName = value; else objName = value; }
        }

        public override string ToString() => $"{name} ({GetType().FullName})";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Outside a frame this stub destroys the object at once and only within a frame queues it
        /// in Runtime.pending, whereas Unity always defers Destroy until after the current update
        /// loop.
        /// </summary>
        public static void Destroy(Object obj) => Runtime.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Runtime.Find(typeof(T), false).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isAsset, keep;

        public GameObject(string name)
        {
            objName = name;
            isAsset = Runtime.building > 0;
            SetTransform(new Transform());
            if (!isAsset) Runtime.objects.Add(this);
        }

        internal void SetTransform(Transform t)
        {
            var old = transform;
            t.go = this;
            transform = t;
            if (old == null) { components.Add(t); return; }
            components[components.IndexOf(old)] = t;
            t.CopyFrom(old);
            t.parentT = old.parentT;
            if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (var c in t.children) c.parentT = t;
            old.destroyed = true;
        }

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parentT == null || transform.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Runtime.Refresh(this);
        }

        public Component AddComponent(Type componentType) => Runtime.AddComponent(this, componentType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var c in transform.children.ToArray())
                foreach (var g in c.go.Tree(includeInactive)) yield return g;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentT)
                if (t.go.activeInHierarchy) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal virtual void Added() { }

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled { get => en; set { if (en == value) return; en = value; if (this is MonoBehaviour m) Runtime.Refresh(m); } }
        public bool isActiveAndEnabled => en && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => Coroutines.Stop(this, null);

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time);
        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Runtime.New(type);
            Runtime.Enable(so);
            return so;
        }
    }

    internal static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static int building;
        internal static bool inFrame;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static object New(Type type) => Activator.CreateInstance(type, true);

        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; m == null && t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static void Send(Object target, string message, params object[] args)
        {
            var m = Method(target.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                var r = m.Invoke(target, args);
                // Any message method that returns IEnumerator, Awake and OnEnable included, is
                // started as a coroutine here, whereas Unity cannot run Awake or OnEnable as
                // coroutines.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Enable(ScriptableObject so)
        {
            Send(so, "Awake");
            Send(so, "OnEnable");
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(go.transform)) go.SetTransform((Transform)New(type));
                return go.transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && !t.IsAbstract && go.GetComponent(t) == null) AddComponent(go, t);
            var c = (Component)New(type);
            c.go = go;
            go.components.Add(c);
            c.Added();
            if (c is MonoBehaviour mb && !go.isAsset)
            {
                behaviours.Add(mb);
                Refresh(mb);
            }
            return c;
        }

        internal static void Refresh(GameObject go)
        {
            if (go.isAsset || go.destroyed) return;
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (var t in go.transform.children.ToArray()) Refresh(t.go);
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.go.isAsset || mb.destroyed) return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.go.activeInHierarchy;
            }
            bool on = active && mb.en;
            if (on && !mb.onEnabled) { mb.onEnabled = true; Send(mb, "OnEnable"); }
            else if (!on && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
            if (!active) Coroutines.Stop(mb, null);
        }

        internal static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj == null) return;
            if (inFrame) pending.Add(obj);
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                DestroyTree(go);
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c) DestroyComponent(c);
            else
            {
                if (obj is ScriptableObject) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
            foreach (var c in go.components.ToArray()) if (!c.destroyed) DestroyComponent(c, true);
            foreach (var t in go.transform.children.ToArray()) DestroyTree(t.go);
            go.transform.destroyed = go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c, bool withObject = false)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                Coroutines.Stop(mb, null);
                Invokes.Cancel(mb, null);
                if (mb.awoken && !mb.go.isAsset) Send(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            if (c is Transform) return;
            c.destroyed = true;
            if (!withObject) c.go.components.Remove(c);
        }

        internal static void DestroyPending()
        {
            while (pending.Count > 0)
            {
                var all = pending.ToArray();
                pending.Clear();
                foreach (var o in all) DestroyNow(o);
            }
        }

        internal static void Clear()
        {
            // OnDestroy may make new objects (a singleton looked up again): a few passes, then the rest just go.
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
                foreach (var go in objects.ToArray()) DestroyNow(go.transform.root.go);
            foreach (var go in objects)
                foreach (var c in go.components) c.destroyed = go.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            pending.Clear();
        }
    }
}
