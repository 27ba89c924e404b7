/*
 * Drives one level button. It redraws the lock, the current-level highlight and the collected
 * stars when the button asks, a level is completed, a pack is unlocked or gameplay loads. On a
 * click of an unlocked level it requests an ad, loads that level and then switches tabs. The
 * handlers added in OnRegister are the same ones removed in OnRemove, so a removed button stops
 * reacting to the model and signals.
 */
using System.Collections;
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.LevelPacks {

    public class LevelButtonMediator : TapButtonMediator<LevelButton> {

        [Inject]
        private LevelPacksModel levelPacksModel;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private GameplayLoadedSignal gameplayLoaded;

        [Inject]
        private ShowTabSignal showTab;

        [Inject]
        private HideLevelPackSignal hideLevelPack;

        [Inject]
        private TryShowAdSignal tryShowAd;

        public override void OnRegister() {
            view.OnRefresh += Refresh;
            levelPacksModel.OnLevelCompleted += OnLevelCompleted;
            levelPacksModel.OnPackUnlocked += OnPackUnlocked;
            gameplayLoaded.AddListener(OnGameplayLoaded);

            base.OnRegister();

            // Draws the state once on registration, because none of the events may fire before the
            // button is first seen.
            Refresh();
        }

        public override void OnRemove() {
            view.OnRefresh -= Refresh;
            levelPacksModel.OnLevelCompleted -= OnLevelCompleted;
            levelPacksModel.OnPackUnlocked -= OnPackUnlocked;
            gameplayLoaded.RemoveListener(OnGameplayLoaded);

            base.OnRemove();
        }

        private void OnPackUnlocked(int packID) {
            Refresh();
        }

        private void OnLevelCompleted(int packID, int levelID) {
            Refresh();
        }

        private void OnGameplayLoaded(Tuple<int, int> level) {
            Refresh();
        }

        private void Refresh() {
            view.SetUnlocked(levelPacksModel.IsLevelUnlocked(view.PackID, view.LevelID));
            view.SetActive(gameplayModel.currentLevel.first == view.PackID && gameplayModel.currentLevel.second == view.LevelID);
            view.SetStars(levelPacksModel.NumCollectedStars(view.PackID, view.LevelID));
        }

        protected override void OnClick() {
            // A click on a locked level does nothing: no ad request and no load.
            if (levelPacksModel.IsLevelUnlocked(view.PackID, view.LevelID)) {
                tryShowAd.Dispatch(AdPlacement.Level);
                StartCoroutine(GoToGameplay());
            }
        }

        /// <summary>
        /// Loads the level first, shows the gameplay tab 0.05 s later, then hides the pack panel
        /// 0.2 s after that, so the panel is hidden only after the gameplay tab has been
        /// dispatched.
        /// </summary>
        private IEnumerator GoToGameplay() {
            gameplayModel.LoadLevel(new Tuple<int, int>(view.PackID, view.LevelID), false);
            yield return new WaitForSeconds(0.05f);
            showTab.Dispatch(TabType.Gameplay);
            yield return new WaitForSeconds(0.2f);
            hideLevelPack.Dispatch();
        }

    }

}
