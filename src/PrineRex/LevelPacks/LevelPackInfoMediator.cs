/*
 * Keeps a pack summary view in step with progress. Completion, pack unlocks, gameplay loads and
 * re-enabling each trigger Refresh, which pushes completed levels, collected stars, lock state and
 * the current-pack highlight to the view. Finishing a pack's last level while its reward is
 * unclaimed pauses the view's lock, medal and gift redraws. The pause lifts when gameplay loads,
 * and a separate signal can set it either way.
 */
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.LevelPacks {

    public class LevelPackInfoMediator : TapMediator<LevelPackInfoView> {

        [Inject]
        private LevelPacksModel levelPacksModel;

        [Inject]
        private GameplayLoadedSignal gameplayLoaded;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private SetLevelPackInfoRefreshPauseSignal setLevelPackInfoRefreshPause;

        public override void OnRegister() {
            levelPacksModel.OnLevelCompleted += OnLevelCompleted;
            levelPacksModel.OnPackUnlocked += OnPackUnlocked;
            gameplayLoaded.AddListener(OnGameplayLoaded);
            setLevelPackInfoRefreshPause.AddListener(OnRefreshPause);

            Refresh();
        }

        public override void OnRemove() {
            levelPacksModel.OnLevelCompleted -= OnLevelCompleted;
            levelPacksModel.OnPackUnlocked -= OnPackUnlocked;
            gameplayLoaded.RemoveListener(OnGameplayLoaded);
            setLevelPackInfoRefreshPause.RemoveListener(OnRefreshPause);
        }
        
        private void OnEnable() {
            // The model field stays null until injection; before that the refresh is skipped, and
            // OnRegister does the first one.
            if(levelPacksModel != null) {
                Refresh();
            }
        }

        private void OnLevelCompleted(int packID, int levelID) {
            
            Tuple<int, int> nextLevel = levelPacksModel.NextLevel(packID, levelID);
            // A null next level, or one in another pack, means levelID was the pack's last level,
            // so the pack has just been finished.
            if(nextLevel == null || nextLevel.first != packID) {
                if(!levelPacksModel.IsRewardClaimed(packID)) {
                    view.SetRefreshPaused(true);
                }
            }
            
            Refresh();
        }

        private void OnPackUnlocked(int packID) {
            Refresh();
        }

        private void OnGameplayLoaded(Tuple<int, int> level) {
            view.SetRefreshPaused(false);
            Refresh();
        }

        private void OnRefreshPause(bool pause) {
            view.SetRefreshPaused(pause);
        }

        private void Refresh() {
            view.SetLevelsCompleted(levelPacksModel.NumCompletedLevels(view.PackID));
            view.SetStarsCollected(levelPacksModel.NumCollectedStars(view.PackID));
            view.SetUnlocked(levelPacksModel.IsPackUnlocked(view.PackID));

            // A negative pack in the current level means no level is loaded, so the model's
            // current pack gets the highlight instead.
            if (gameplayModel.currentLevel.first < 0) {
                view.SetActive(levelPacksModel.CurrentPack() == view.PackID);
            } else {
                view.SetActive(gameplayModel.currentLevel.first == view.PackID);
            }
        }

    }

}
