using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineRex.Api;
using PrineRex.Audio;
using PrineRex.Back;
using PrineRex.Context;
using PrineRex.Gameplay;
using PrineRex.Plugins;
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
        // What a new process would start with, for the app's statics that outlive a boot here.
        TAInstallReferrer.InstallReferrerCallback = null;
        typeof(BackManager).GetField("coroutine", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Facebook.Unity.FB.Mobile.DeferredAppLinkUrl = null;
        Firebase.RemoteConfig.FirebaseRemoteConfig.ServerValues.Clear();
        Random.InitState(0);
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
        FieldOf(target, field).SetValue(target, value);
    }

    public static T Field<T>(object target, string field)
    {
        return (T)FieldOf(target, field).GetValue(target);
    }

    static FieldInfo FieldOf(object target, string field)
    {
        System.Type type = target.GetType();
        while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
            type = type.BaseType;
        return type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    /// <summary>
    /// Loads a prefab or asset of the tests' own data (tests/Data), then gives Resources back the shipped assets.
    /// </summary>
    public static T Data<T>(string path, [CallerFilePath] string file = "") where T : Object
    {
        string root = Resources.Root;
        Resources.Root = Path.Combine(Path.GetDirectoryName(file), "Data");
        try { return Resources.Load<T>(path); }
        finally { Resources.Root = root; }
    }

    public static void Load(int pack, int level)
    {
        Get<LoadGameplaySignal>().Dispatch(new Tuple<int, int>(pack, level));
        Simulation.Advance(1f);
    }

    public static void Click(TapButton button)
    {
        button.OnPointerClick(new PointerEventData(null));
        Simulation.Advance(1f);
    }

    /// <summary>
    /// What the action prints.
    /// </summary>
    public static string Capture(System.Action action)
    {
        TextWriter console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        try { action(); }
        finally { System.Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Runs the action with the ads SDK playing a shown ad to its end, or closing it before.
    /// </summary>
    public static void Ad(bool watched, System.Action show)
    {
        AppodealAds.Unity.Api.Appodeal.WatchToEnd = watched;
        try { show(); }
        finally { AppodealAds.Unity.Api.Appodeal.WatchToEnd = true; }
    }

    /// <summary>
    /// A copy of the shipped generator parameters, which a test may change.
    /// </summary>
    public static LevelGeneratorParameters Parameters()
    {
        return Object.Instantiate(Resources.Load<LevelGeneratorParameters>("Levels/LevelGeneratorParameters"));
    }

    public static List<TileModel> Tiles(LevelModel level)
    {
        var tiles = new List<TileModel>();
        for (int x = 0; x < level.size.x; x++)
            for (int y = 0; y < level.size.y; y++)
                if (level.GetTile(x, y) != null)
                    tiles.Add(level.GetTile(x, y));
        return tiles;
    }

    public static string Describe(LevelModel level)
    {
        return string.Join(";", Tiles(level).Select(t => t.position + ":" + t.tileType + ":" + t.rotation + ":" +
            string.Join("|", t.connectionLayers.Select(l => l.value + "/" + l.targetValue + "/" + string.Join(",", l.connections)))));
    }
}
