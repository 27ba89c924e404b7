using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PrineRex.Api;
using PrineRex.Audio;
using PrineRex.Context;
using PrineRex.Strange;
using PrineRex.Utils.Structures;
using PrineRex.Utils.Behaviours;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Boots the app as the start example does, on a save file of the tests' own.
/// </summary>
static class AppHost
{
    public static readonly string SaveFile = Path.Combine(Path.GetTempPath(), "tile-puzzle-tests.prefs.json");

    public static GameObject Root { get; private set; }

    // beforeStart puts scene objects that the modules find at start (factories) in place before the context starts.
    public static void Boot(bool freshSave = true, System.Action beforeStart = null)
    {
        Simulation.Reset();
        // What a new process would start with.
        TApi.currentLevel = new Tuple<int, int>(-1, -1);
        TApi.currentSkin = new List<string> { "default" };
        PlayerPrefs.FilePath = SaveFile;
        if (freshSave)
            PlayerPrefs.DeleteAll();
        beforeStart?.Invoke();
        Root = new GameObject("FrameworkContext");
        Root.AddComponent<DontDestroyOnLoad>();
        Root.AddComponent<AudioSourceFactory>();
        Root.AddComponent<FrameworkContextView>();
        Simulation.Advance(2f);
    }

    public static T Get<T>()
    {
        return MVCSContext.firstContext.injectionBinder.GetInstance<T>();
    }

    /// <summary>
    /// A view as the boot scene holds it: its own object under the context object, its serialized fields set
    /// before it wakes, so its mediators register and find them.
    /// </summary>
    public static T Make<T>(System.Action<T> setup = null) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.SetParent(Root.transform);
        T view = go.AddComponent<T>();
        setup?.Invoke(view);
        go.SetActive(true);
        return view;
    }

    /// <summary>
    /// Sets a serialized field, as the scene or a prefab would.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        System.Type type = target.GetType();
        while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
            type = type.BaseType;
        type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Click(TapButton button)
    {
        button.OnPointerClick(new PointerEventData(null));
        Simulation.Advance(1f);
    }
}
