using System.Collections.Generic;
using System.IO;
using PrineRex.Api;
using PrineRex.Audio;
using PrineRex.Context;
using PrineRex.Utils.Structures;
using PrineRex.Utils.Behaviours;
using strange.extensions.context.impl;
using UnityEngine;

/// <summary>
/// Boots the app as the start example does, on a save file of the tests' own.
/// </summary>
static class AppHost
{
    public static readonly string SaveFile = Path.Combine(Path.GetTempPath(), "tile-puzzle-tests.prefs.json");

    public static void Boot(bool freshSave = true)
    {
        Simulation.Reset();
        // What a new process would start with.
        TApi.currentLevel = new Tuple<int, int>(-1, -1);
        TApi.currentSkin = new List<string> { "default" };
        PlayerPrefs.FilePath = SaveFile;
        if (freshSave)
            PlayerPrefs.DeleteAll();
        GameObject boot = new GameObject("FrameworkContext");
        boot.AddComponent<DontDestroyOnLoad>();
        boot.AddComponent<AudioSourceFactory>();
        boot.AddComponent<FrameworkContextView>();
        Simulation.Advance(2f);
    }

    public static T Get<T>()
    {
        return MVCSContext.firstContext.injectionBinder.GetInstance<T>();
    }
}
