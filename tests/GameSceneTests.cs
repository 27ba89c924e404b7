/*
 * Runs the Gameplay and Editor scenes from test data without booting the app shell. Fresh clears
 * the simulation and a temporary prefs file, Open places a scene's objects as root objects, and
 * Wrapper adds a level generator whose private parameter list holds the test parameters. Shell
 * gives TApi a binder with real signals and a gameplay model and null for the models these scenes
 * do not need. The tests bake levels into a pack, save and reload an edited level, play it, and
 * win levels by tapping tiles, then compare level descriptions, views and the reported win.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineRex.Api;
using PrineRex.AsyncLoader;
using PrineRex.Audio;
using PrineRex.Gameplay;
using PrineRex.LevelBaker;
using PrineRex.LevelPacks;
using PrineRex.Localization;
using PrineRex.Utils.Math;
using PrineRex.Utils.Physics;
using PrineRex.Utils.Structures;
using strange.extensions.injector.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Xunit;

public class GameSceneTests
{
    static void Fresh()
    {
        // Each test calls Fresh first, so that saved prefs and simulated time from earlier tests
        // do not carry over.
        Simulation.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-scene-tests.prefs.json");
        PlayerPrefs.DeleteAll();
    }

    // Puts each object of the scene in place as a root object, as loading the scene does.
    static void Open(string scene)
    {
        // Only the children of the data object are cloned, each without a parent, so each becomes
        // a root object, as in the loaded scene.
        foreach (Transform sceneObject in AppHost.Data<GameObject>("GameScene/" + scene).transform)
            Object.Instantiate(sceneObject.gameObject);
    }

    static LevelGeneratorWrapper Wrapper()
    {
        var wrapper = new GameObject("LevelGeneratorWrapper").AddComponent<LevelGeneratorWrapper>();
        // generatorParameters is private, so reflection sets it to a one-entry list; generator
        // parameters index 0 then refers to AppHost.Parameters().
        typeof(LevelGeneratorWrapper).GetField("generatorParameters", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(wrapper, new List<LevelGeneratorParameters> { AppHost.Parameters() });
        return wrapper;
    }

    // The shell's side of TApi: its gameplay model and the signals that model dispatches.
    static InjectionBinder Shell()
    {
        var binder = new InjectionBinder();
        // The gameplay model and these signals are singletons, so a test that subscribes through
        // the returned binder hears the same instances the scene dispatches on.
        foreach (var type in new[] { typeof(PrineRex.Gameplay.GameplayModel), typeof(GameplayWonSignal), typeof(StarsChangedSignal),
            typeof(LoadingGameplaySignal), typeof(GameplayLoadedSignal), typeof(ShowAsyncLoaderSignal), typeof(HideAsyncLoaderSignal) })
            binder.Bind(type).ToSingleton();
        // These bindings give null to any code that asks for them; localization is the only real
        // model.
        binder.Bind<LevelPacksModel>().ToValue(null);
        binder.Bind<AudioPlayerModel>().ToValue(null);
        binder.Bind<AudioManager>().ToValue(null);
        binder.Bind<LocalizationModel>().ToValue(new LocalizationModel());
        TApi.Init(binder);
        return binder;
    }

    // Opens the Gameplay scene and runs frames until its controller shows a level.
    static GameplayModel StartGameplay()
    {
        Open("Gameplay");
        Wrapper();
        var controller = Object.FindObjectOfType<GameplayController>();
        // Polls the private levelView for up to 400 steps. If it is never set, the model is
        // returned anyway and later assertions fail.
        for (int frame = 0; frame < 400 && AppHost.Field<LevelView>(controller, "levelView") == null; frame++)
            Simulation.Step();
        return AppHost.Field<GameplayModel>(controller, "gameplayModel");
    }

    [Fact]
    public void BakeFillsEachMissingLevelOfThePackWithASeedThatRebuildsItsLevel()
    {
        Fresh();
        Wrapper();
        var found = new Dictionary<int, string>();
        // Records each generated level's description by its seed. The event is static, so the
        // handler is removed in finally.
        UnityAction<LevelModel, int> generated = (level, seed) => found[seed] = AppHost.Describe(level);
        LevelGeneratorWrapper.LevelGenerationComplete += generated;
        // The "N" format gives 32 hex digits with no dashes, so each run writes to its own folder.
        string folder = "Baked-" + System.Guid.NewGuid().ToString("N");
        try
        {
            var packs = AppHost.Data<LevelPacksConfig>("GameScene/Packs");
            // Pack 1 is filled up to level 3 and enlarged to hold it, so it ends with levels 0 to
            // 3; its existing level 1 must survive as the same object.
            LevelPackData pack = packs.GetPack(1);
            LevelConfig kept = pack.GetLevel(1);
            var baker = new GameObject("LevelBaker").AddComponent<LevelBaker>();
            baker.levelPacksConfig = packs;
            baker.directory = "Assets/Resources/" + folder;
            baker.levelPackID = 1;
            baker.fillUpTo = 3;
            baker.enlargePackSize = true;
            Simulation.Step();
            baker.Bake();
            // Waits up to 2000 steps for the last baked level to appear.
            for (int frame = 0; frame < 2000 && pack.GetLevel(3) == null; frame++)
                Simulation.Step();

            Assert.Equal(4, pack.NumLevels);
            Assert.Same(kept, pack.GetLevel(1));
            LevelGeneratorParameters parameters = AppHost.Parameters();
            foreach (int id in new[] { 0, 2, 3 })
            {
                var baked = Assert.IsType<BakedLevelConfig>(pack.GetLevel(id));
                // The file name is the level's place among all packs' levels: pack 0 holds 2, so
                // level 3 of pack 1 is file 5, and its seed lies between 5 and 6 times
                // maxSeedPerLevel.
                var written = Resources.Load<BakedLevelConfig>(folder + "/" + (2 + id));
                Assert.Equal(baked.stars, written.stars);
                // Each level searches the seed block of its place among the levels of every pack (pack 0 holds 2).
                Assert.Equal(2 + id, baked.seed / parameters.maxSeedPerLevel);
                Assert.Equal(parameters.starCount, baked.stars);
                // Rebuilding from the written seed and parameters id must give exactly the level
                // seen when the seed was found.
                LevelModel rebuilt = LevelGeneratorWrapper.GeneratePrebakedLevel(written.seed, written.parametersID);
                Assert.NotNull(rebuilt);
                Assert.Equal(found[baked.seed], AppHost.Describe(rebuilt));
            }
        }
        finally
        {
            LevelGeneratorWrapper.LevelGenerationComplete -= generated;
            Directory.Delete(Path.Combine(Resources.Root, folder), true);
        }
    }

    static void Click(EditorTile cell, string part, PointerEventData.InputButton button = PointerEventData.InputButton.Left, int times = 1)
    {
        for (int i = 0; i < times; i++)
            AppHost.Field<IPointerDownHandler>(cell, part).OnPointerDown(new PointerEventData(null) { button = button });
    }

    // Opens the editor and, through its clicks, makes a source, a bridge and a destination in a row, the source turned a quarter.
    static LevelEditorController EditLevel()
    {
        Open("Editor");
        Simulation.Step();
        Simulation.Step();
        var editor = Object.FindObjectOfType<LevelEditorController>();
        var cells = Object.FindObjectsOfType<EditorTile>().ToDictionary(c => c.position);
        const PointerEventData.InputButton right = PointerEventData.InputButton.Right;
        // Together with the right clicks on their centres, these clicks make (0,0) the Source,
        // (1,0) the Multicolor bridge and (2,0) the Destination that EditorPlayPlaysTheEditedLevel
        // expects.
        Click(cells[new Point2D(0, 0)], "e");
        Click(cells[new Point2D(0, 0)], "center", right, 3);
        foreach (string side in new[] { "n", "e", "s", "w" })
            Click(cells[new Point2D(1, 0)], side);
        Click(cells[new Point2D(1, 0)], "center", right, 6);
        Click(cells[new Point2D(2, 0)], "w");
        Click(cells[new Point2D(2, 0)], "center", right);
        AppHost.Set(cells[new Point2D(0, 1)], "rootTransform", null); // a cell with no turning root stays out of rotation mode
        // Rotation mode is left on only for one right click, which turns the source; it is
        // switched off before the editor is returned.
        editor.RotationMode = true;
        Click(cells[new Point2D(0, 0)], "center", right);
        editor.RotationMode = false;
        return editor;
    }

    static string Grid()
    {
        // Ordering by id makes the text independent of the order in which FindObjectsOfType
        // returns the cells.
        return string.Join(";", Object.FindObjectsOfType<EditorTile>().OrderBy(c => c.id)
            .Select(c => c.type + " " + c.targetValue + " " + c.rotation + " " + string.Join(",", c.GetConnectionList())));
    }

    [Fact]
    public void EditorLevelSavedAndLoadedBackKeepsItsTiles()
    {
        Fresh();
        LevelEditorController editor = EditLevel();
        string edited = Grid();
        string root = Resources.Root;
        // Resources.Root points to a new temporary folder while the test saves and loads; the
        // finally deletes that folder and restores the old root.
        Resources.Root = Directory.CreateTempSubdirectory().FullName;
        try
        {
            editor.levelName = "Edited";
            editor.Save();
            editor.Clear();
            // Clear must change the grid; otherwise matching after the load would prove nothing.
            Assert.NotEqual(edited, Grid());

            // Save writes the level under CustomLevels, named by levelName.
            editor.currentLoadedLevel = Resources.Load<SerializedLevelModel>("CustomLevels/Edited");
            editor.Load();
            Assert.Equal(edited, Grid());
        }
        finally
        {
            Directory.Delete(Resources.Root, true);
            Resources.Root = root;
        }
    }

    [Fact]
    public void EditorPlayPlaysTheEditedLevel()
    {
        Fresh();
        // Play leads into the Gameplay scene with the edited level, which must be the one played
        // and have exactly three tiles.
        EditLevel().Play();
        GameplayModel model = StartGameplay();

        Assert.Equal("(0, 0):Source:1:1/1/(1, 0);(1, 0):Multicolor:0:0/0/(0, 1),(0, -1)|0/0/(1, 0),(-1, 0);(2, 0):Destination:0:0/1/(-1, 0)",
            AppHost.Describe(model.levelModel));
        Assert.Equal(3, Object.FindObjectsOfType<TileView>().Length);
        // The bridge's two layers cross: its overlay lies a quarter turn off its base.
        var bridge = Object.FindObjectOfType<MulticolorTileView>();
        float turn = AppHost.Field<Transform>(bridge, "connections2Transform").localEulerAngles.z - AppHost.Field<Transform>(bridge, "connectionsTransform").localEulerAngles.z;
        // The difference is taken modulo 180 after the absolute value: for example, angles of 0
        // and 270 give 270, which becomes 90.
        Assert.Equal(90, System.Math.Abs((int)System.Math.Round(turn)) % 180);

        Fresh(); // the editor goes with the rest of its scene: gameplay makes a level of its own
        Assert.NotNull(StartGameplay());
    }

    static void Tap(TileView view)
    {
        // Taps the tile through its collider's pointer-down handler.
        view.GetComponentInChildren<Collider2DCallbacksHandler>().OnPointerDown(new PointerEventData(null));
    }

    [Theory]
    [InlineData(0, 0)] // a level laid out in the pack
    [InlineData(0, 1)] // a level baked into the pack
    [InlineData(1, 0)] // no level there: a generated one
    public void TapsOnTheTilesWinTheLevelAndTheWinIsReportedOnceItsAnimationsEnd(int pack, int level)
    {
        Fresh();
        var wins = new List<GameplayWinData>();
        var stars = new List<(int, int)>();
        // The shell must be set up before the scene opens; the level choice is reset to (-1,-1) in
        // finally so that it does not carry into other tests.
        InjectionBinder shell = Shell();
        shell.GetInstance<GameplayWonSignal>().AddListener(wins.Add);
        shell.GetInstance<StarsChangedSignal>().AddListener((lit, total) => stars.Add((lit, total)));
        TApi.currentLevel = new Tuple<int, int>(pack, level);
        try
        {
            GameplayModel model = StartGameplay();
            // Pack 0 levels are compared with their known source; the generated level of pack 1
            // has none to compare with.
            if (pack == 0)
                Assert.Equal(AppHost.Describe(level == 0 ? LevelFactory.CreateLevelModel(AppHost.Data<SerializedLevelModel>("GameScene/Level"))
                    : LevelGeneratorWrapper.GeneratePrebakedLevel(1006, 0)), AppHost.Describe(model.levelModel));
            Dictionary<int, TileView> views = Object.FindObjectsOfType<TileView>().ToDictionary(v => v.id);
            // One view exists for each model tile, matched by id and tile type.
            Assert.Equal(AppHost.Tiles(model.levelModel).Select(t => t.id + " " + t.tileType).OrderBy(s => s),
                views.Values.Select(v => v.id + " " + v.tileType).OrderBy(s => s));

            // ToList snapshots the wrongly turned tiles first. Each tap adds one quarter, wrapping
            // modulo 4 (3 becomes 0), and half a second between taps lets the turn animation
            // finish; no wait follows the winning tap.
            foreach (TileModel tile in AppHost.Tiles(model.levelModel).Where(t => !t.IsProperlyRotated()).ToList())
                while (!tile.IsProperlyRotated() && !model.gameplayWon)
                {
                    int rotation = tile.rotation;
                    Tap(views[tile.id]);
                    Assert.Equal((rotation + 1) % 4, tile.rotation);
                    if (!model.gameplayWon)
                        Simulation.Advance(0.5f);
                }
            // The win flag is set at once, but the win is reported only after its animations end,
            // so the signal has not fired yet and the test waits up to 3000 steps, then one more
            // second.
            Assert.True(model.gameplayWon);
            Assert.Empty(wins);
            for (int frame = 0; frame < 3000 && wins.Count == 0; frame++)
                Simulation.Step();

            Simulation.Advance(1f);
            // Single also checks that the win was reported only once.
            GameplayWinData win = Assert.Single(wins);
            Assert.Equal((pack, level, model.Points.first, model.Points.second), (win.packID, win.levelID, win.stars, win.totalStars));
            if (model.Points.first > 0)
                Assert.Equal((model.Points.first, model.Points.second), stars.Last());
            ColorConfig colors = ColorConfigProvider.GetColorConfig();
            foreach (TileModel tile in AppHost.Tiles(model.levelModel))
            {
                TileView view = views[tile.id];
                // Source and destination views turn only their connections transform; the others
                // turn their root. The absolute dot product accepts q and -q, which are the same
                // rotation.
                string turned = view is SourceTileView || view is DestinationTileView ? "connectionsRotationTransform" : "rootTransform";
                Quaternion shown = AppHost.Field<Transform>(view, turned).localRotation;
                Assert.True(Mathf.Abs(Quaternion.Dot(shown, Quaternion.Euler(0, 0, GameplayViewUtils.GetRotationInDegrees(tile.rotation)))) > 0.9999f);
                int power = tile.rotatedConnectionLayers[0].value;
                // A powered tile other than a Multicolor one shows the "on" colour at power minus
                // one, so power 1 uses index 0.
                if (power > 0 && tile.tileType != TileType.Multicolor)
                    Assert.Equal(colors.foregroundOnColors[power - 1], AppHost.Field<SpriteRenderer>(view, "connectionsOnRenderer").color);
            }
        }
        finally { TApi.currentLevel = new Tuple<int, int>(-1, -1); }
    }
}
