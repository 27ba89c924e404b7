/*
 * Runs one gameplay session. Start picks the level: an editor level first, then a configured level
 * named by TApi.currentLevel, and otherwise a randomly seeded generated level. Each level is
 * wrapped in a GameplayModel and has a LevelView built for it. Tile input from the view goes to
 * the model, and the model's move and points events drive the view's animations and the star
 * reports sent to TApi. Conflict events from the view toggle the conflict sound and show tutorial
 * text during the first conflicts, counted in a stored counter. A win is reported only once the
 * animation sequencer finishes, and OnDestroy removes each subscription the controller made.
 */
using System.Collections;
using System.Collections.Generic;
using PrineRex.Api;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;
using PrineRex.Utils.AnimationSequencer;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using Math = PrineRex.Utils.Math;

public class GameplayController : Singleton<GameplayController> {
    private GameplayModel gameplayModel;
    private LevelView levelView;
    private bool gameplayInitialized;
    /// <summary>
    /// This flag is overwritten in Start from the level config's isTutorial and by the TApi hint
    /// events.
    /// </summary>
    public bool hintsEnabled = true;

    [SerializeField] private LevelPacksConfig levelPacksConfig;
    [SerializeField] private GameplayTutorialText tutorialText;

    private bool generatorCallbackAttached;

    /// <summary>
    /// The counter is stored under the key CONFLICTED_COUNT with 0 as its default. Because it is
    /// compared with conflictedTutorialCount, the tutorial text is shown for at most two conflicts
    /// in total.
    /// </summary>
    private readonly IntPP conflictedCount = new IntPP("CONFLICTED_COUNT", 0);
    private const int conflictedTutorialCount = 2;
    /// <summary>
    /// The flag is true from a Conflicted event until ConflictEnded. Repeated Conflicted events
    /// within one conflict therefore count only once toward the tutorial limit.
    /// </summary>
    private bool conflict;

    private AnimationSequencer animationSequencer;

    private void Awake() {
        TApi.HintsActivated += OnTurnOnHints;
        TApi.HintsDeactivated += OnTurnOffHints;
    }

    /// <summary>
    /// A level from the editor comes first; then a valid current level from the shell is built from
    /// its config; anything else falls back to a randomly seeded generated level.
    /// </summary>
    private void Start() {
        if (HandleEditorLevel()) {
            // A level sent from the editor's Play is played as it was edited.
        } else if (TApi.currentLevel != null
            && TApi.currentLevel.first >= 0 && TApi.currentLevel.second >= 0
            && levelPacksConfig.GetLevel(TApi.currentLevel) != null)
        {
            PrineRex.LevelPacks.LevelConfig levelConfig = this.levelPacksConfig.GetLevel(TApi.currentLevel);
            // Hints start enabled only for tutorial levels, and TApi can switch them later.
            hintsEnabled = levelConfig.isTutorial;

            LevelModel levelModel = null;
            // The check compares exact types. An instance of a subclass of either type would match
            // neither branch and leave levelModel null.
            if (levelConfig.GetType() == typeof(SerializedLevelModel)) {
                levelModel = LevelFactory.CreateLevelModel(levelConfig as SerializedLevelModel);
            } else if (levelConfig.GetType() == typeof(BakedLevelConfig)) {
                var bakedLevel = levelConfig as BakedLevelConfig;
                levelModel = LevelGeneratorWrapper.GeneratePrebakedLevel(bakedLevel.seed, bakedLevel.parametersID);
            }

            Initialize(new GameplayModel(levelModel));
        } else {
            // The handler is subscribed before GenerateLevel is called so that a completion raised
            // during the call is not missed. The flag lets OnDestroy detach it if generation never
            // finishes.
            LevelGeneratorWrapper.LevelGenerationComplete += OnGenerationComplete;
            generatorCallbackAttached = true;
            // The seed falls in 0 to int.MaxValue - 1, because the integer Random.Range excludes
            // its upper bound.
            LevelGeneratorWrapper.GenerateLevel(UnityEngine.Random.Range(0, int.MaxValue), 0);
        }

        animationSequencer = AnimationSequencer.Instance;
        // The sequencer is hooked up in every branch, because wins are reported only from
        // OnAllAnimationsCompleted.
        animationSequencer.OnAllSequencesComplete += OnAllAnimationsCompleted;
    }

    private void OnGenerationComplete(LevelModel levelModel, int seed) {
        // This is a one-shot handler. It unsubscribes and clears the flag before initializing, so
        // OnDestroy does not detach it a second time.
        LevelGeneratorWrapper.LevelGenerationComplete -= OnGenerationComplete;
        generatorCallbackAttached = false;
        Initialize(new GameplayModel(levelModel));
    }

    private void OnAllAnimationsCompleted() {
        // The win is reported after all animations finish, including the win animation that
        // OnMoveCompleted queues, rather than at the moment of the winning move.
        if (gameplayModel.gameplayWon) {
            TApi.GameplayWon(gameplayModel.Points.first, gameplayModel.Points.second, 0.75f);
        }
    }

    /// <summary>
    /// The method is static and works through Instance. The handlers are attached before
    /// gameplayModel.Initialize because CalculatePoints can raise PointsChanged during it, for
    /// example when stars are already energized at the start. The view is built last because it
    /// reads the initialized levelModel.
    /// </summary>
    private static void Initialize(GameplayModel gameplayModel) {
        Instance.gameplayModel = gameplayModel;
        Instance.gameplayModel.MoveCompleted += Instance.OnMoveCompleted;
        Instance.gameplayModel.PointsChanged += Instance.OnPointsChanged;

        Instance.gameplayModel.Initialize();

        // This flag guards the model unsubscription in OnDestroy.
        Instance.gameplayInitialized = true;

        Instance.CreateLevelView();
    }

    private void OnTurnOnHints() {
        hintsEnabled = true;
        // levelView is assigned only in CreateLevelView, which runs in Initialize, and this
        // handler uses it.
        levelView.AnimateHints();
    }

    private void OnTurnOffHints() {
        hintsEnabled = false;
        levelView.DisableHints();
    }

    private void OnPointsChanged() {
        StartCoroutine(NotifyPointsChanged());
    }

    private IEnumerator NotifyPointsChanged() {
        // A zero-second wait still resumes on a later frame, so TApi receives the star count after
        // the current input handling has finished.
        yield return new WaitForSeconds(0f);
        TApi.StarsChanged(this.gameplayModel.Points.first, this.gameplayModel.Points.second);
    }

    private void OnMoveCompleted(GameplayTileData gameplayTileData) {
        // Animations are prepared first, the win animation is appended when the move won, and only
        // then does AnimatePlayerMove play them. This order keeps the win sequence part of the
        // same run.
        this.levelView.PreparePlayerMoveAnimation(gameplayTileData, null);
        if (this.gameplayModel.gameplayWon) {
            this.levelView.AddWinAnimation(this.gameplayModel.GetSourceToDestinationData());
        }

        this.levelView.AnimatePlayerMove();
    }

    private void CreateLevelView() {
        this.levelView = LevelViewFactory.CreateLevelView(this.gameplayModel.levelModel);
        // The view handlers are attached before levelView.Initialize, so events raised during view
        // setup are already routed.
        this.levelView.TileViewInputOccured += this.OnTileViewInputOccured;
        this.levelView.Conflicted += this.OnConflictedOccurrence;
        this.levelView.ConflictEnded += this.OnConflictedEnd;
        levelView.Initialize(this.gameplayModel.levelModel);
    }

    private void OnTileViewInputOccured(int id) {
        // The model itself ignores input once the game is won.
        gameplayModel.HandlePlayerInput(id);
    }

    private void OnConflictedOccurrence() {
        AudioController.ToggleConflictSound(true);

        // The tutorial shows only when the stored count is below 2 and a conflict is not already
        // active. For example, a stored count of 1 shows the text once more and raises the count
        // to 2, and no later conflict shows it.
        if ((int)this.conflictedCount < conflictedTutorialCount && !this.conflict) {
            this.tutorialText.Show();
            this.conflictedCount.Value += 1;
        }
        this.conflict = true;
    }

    private void OnConflictedEnd() {
        AudioController.ToggleConflictSound(false);
        this.conflict = false;
        // Hide is called on every conflict end, whether or not the text was shown.
        this.tutorialText.Hide();
    }

    private bool HandleEditorLevel() {
        // A non-null result means a level was loaded in the editor. It is played directly and
        // takes precedence over TApi.currentLevel.
        SerializedLevelModel serializedLevelModel = LevelEditorController.GetCurrentLoadedLevel();

        if (serializedLevelModel != null) {
            Initialize(new GameplayModel(LevelFactory.CreateLevelModel(serializedLevelModel)));
            return true;
        }

        return false;
    }

    private void OnDestroy() {
        // Each guard matches a point where subscriptions may not have happened, such as a destroy
        // before generation completes or before Start has run.
        if (this.levelView != null) {
            this.levelView.TileViewInputOccured -= this.OnTileViewInputOccured;
            this.levelView.Conflicted -= this.OnConflictedOccurrence;
            this.levelView.ConflictEnded -= this.OnConflictedEnd;
        }

        if (this.gameplayModel != null && this.gameplayInitialized) {
            this.gameplayModel.MoveCompleted -= this.OnMoveCompleted;
            this.gameplayModel.PointsChanged -= this.OnPointsChanged;
        }
        
        if (generatorCallbackAttached) {
            generatorCallbackAttached = false;
            LevelGeneratorWrapper.LevelGenerationComplete -= OnGenerationComplete;
        }

        if (animationSequencer != null) {
            animationSequencer.OnAllSequencesComplete -= OnAllAnimationsCompleted;
        }

        TApi.HintsActivated -= OnTurnOnHints;
        TApi.HintsDeactivated -= OnTurnOffHints;
    }
}
