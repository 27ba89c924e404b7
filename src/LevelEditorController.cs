using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;

/// <summary>
/// Editor-scene controller for the level being edited and for the brush value that the mouse wheel
/// and the 1–3 keys pick.
/// </summary>
public class LevelEditorController : ProtectedSingleton<LevelEditorController>
{
    public const string LEVEL_DIR = "Assets/_CurrentMaster/Resources/CustomLevels/";

    [HideInInspector]
    public int levelID;

    [HideInInspector]
    public string levelName = string.Empty;

    [HideInInspector]
    public SerializedLevelModel currentLoadedLevel;

    private float lastTimeScroll;

    [HideInInspector]
    public bool playMode;

    [HideInInspector]
    public static int value = 1;

    [HideInInspector]
    public static int maxValue = 3;

    private bool rotationMode;

    [HideInInspector]
    public static bool recordRotation;

    [SerializeField]
    private EditorLevelView editorLevelViewPrefab;

    public Point2D size;

    private EditorLevelView editorLevelView;

    public UnityAction WantRepaint;

    public static bool initialized;

    private void Start()
    {
        editorLevelView = Instantiate(editorLevelViewPrefab);
        editorLevelView.Initialize(size);

        // This subscribes to a static event, so OnDestroy must unsubscribe. Otherwise the delegate
        // keeps calling into a destroyed controller.
        LevelGeneratorWrapper.LevelGenerationComplete += OnLevelGenerated;

        initialized = true;
    }

    private void Create()
    {
        currentLoadedLevel = editorLevelView.CreateLevel();
    }

    public bool RotationMode
    {
        get
        {
            return rotationMode;
        }
        set
        {
            rotationMode = value;
            if (editorLevelView != null)
                editorLevelView.SetRotationMode(rotationMode);
        }
    }

    /// <summary>
    /// Returns null until Start has run, so it is safe to call from scenes that have no editor.
    /// </summary>
    public static SerializedLevelModel GetCurrentLoadedLevel()
    {
        if (!initialized)
            return null;

        return instance.currentLoadedLevel;
    }

    public void GenerateLevel()
    {
        // The seed is the number of seconds since a fixed instant, so each press of Generate uses
        // a different seed.
        double timestamp = (DateTime.Now - new DateTime(2018, 1, 1)).TotalSeconds;
        Clear();
        LevelGeneratorWrapper.GenerateLevel((int)timestamp);
    }

    public void OnLevelGenerated(LevelModel levelModel, int seed)
    {
        currentLoadedLevel = LevelFactory.SerializeLevelModel(levelModel);

        Load();
    }

    public void Clear()
    {
        editorLevelView.Clear();
    }

    public void ResetRotation()
    {
        editorLevelView.ResetRotation();
    }

    public void RandomRotation()
    {
        editorLevelView.RandomRotation();
    }

    public void Play()
    {
        playMode = true;

        // Rebuilds the level from the view so that Play uses the edited state, not the last
        // generated or loaded model.
        Create();

        if (currentLoadedLevel == null)
            Debug.LogError("No level specified.");

        // Kept through the scene load, so that gameplay can take the level from it.
        DontDestroyOnLoad(gameObject);
        SceneManager.LoadScene("Gameplay");
    }

    private void Update()
    {
        // A 0.3 s cooldown on real time keeps one wheel flick from skipping several values. It
        // also works when timeScale is zero.
        if (Time.realtimeSinceStartup < lastTimeScroll + 0.3f)
            return;

        if(Input.GetAxis("Mouse ScrollWheel") != 0f || Input.GetKeyDown("1") || Input.GetKeyDown("2") || Input.GetKeyDown("3"))
        {
            lastTimeScroll = Time.realtimeSinceStartup;

            if (Input.GetKeyDown("1"))
                value = 1;

            if (Input.GetKeyDown("2"))
                value = 2;

            if (Input.GetKeyDown("3"))
                value = 3;

            // Wheel down goes up and wraps from maxValue to 1. Wheel up goes down and wraps from 1
            // to maxValue. For example, value 3 with the wheel down gives 1.
            if (Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                value++;
                if (value > maxValue)
                    value = 1;
            }
            else if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                value--;
                if (value <= 0)
                    value = maxValue;
            }

            if (WantRepaint != null)
                WantRepaint();
        }
    }

    public void Save()
    {
        Create();

        if (currentLoadedLevel == null)
        {
            Debug.LogError("No level specified.");
            return;
        }

        // An unnamed level is named from the local time to the minute, so two saves in the same
        // minute get the same name.
        if (levelName == string.Empty)
            levelName = string.Format("{0:yyMMdd-HHmm}", DateTime.Now);
        
        currentLoadedLevel.name = levelName;

        currentLoadedLevel.id = levelID;

        string path = LEVEL_DIR + levelName + ".asset";
#if UNITY_EDITOR
        UnityEditor.AssetDatabase.CreateAsset(currentLoadedLevel, path);
#endif
    }

    public void Load()
    {
        // The view is cleared even when there is nothing to load.
        Clear();

        if (currentLoadedLevel == null)
        {
            Debug.LogError("No level specified.");
            return;
        }

        // The id and name are copied back so that a later Save keeps them.
        levelID = currentLoadedLevel.id;
        levelName = currentLoadedLevel.name;

        editorLevelView.LoadLevel(currentLoadedLevel);
    }

    private void OnDestroy()
    {
        LevelGeneratorWrapper.LevelGenerationComplete -= OnLevelGenerated;
        initialized = false;
    }
}
