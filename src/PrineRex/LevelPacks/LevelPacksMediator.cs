/*
 * Fills the pack list with buttons from the factory on registration. It scrolls toward the
 * relevant pack at that point and again each time the pack list tab is shown.
 */
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.LevelPacks {

    public class LevelPacksMediator : TapMediator<LevelPacksView> {

        [Inject]
        private LevelPackButtonFactory levelPackButtonFactory;

        [Inject]
        private LevelPacksModel levelPacksModel;

        [Inject]
        private LevelPacksConfig levelPacksConfig;

        [Inject]
        private TabShownSignal tabShown;

        [Inject]
        private GameplayModel gameplayModel;

        public override void OnRegister() {
            tabShown.AddListener(OnTabShown);

            view.SetButtons(levelPackButtonFactory.GetButtons());

            RefreshNormalizedPosition();
        }
        
        public override void OnRemove() {
            tabShown.RemoveListener(OnTabShown);
        }

        private void OnTabShown(TabType tabType) {
            if(tabType == TabType.LevelPacks) {
                RefreshNormalizedPosition();
            }
        }

        private void RefreshNormalizedPosition() {
            int currentPack;
            // Uses the loaded level's pack when a level is loaded, otherwise the pack just before
            // the model's current pack.
            if(gameplayModel.currentLevel != null && gameplayModel.currentLevel.first >= 0) {
                currentPack = gameplayModel.currentLevel.first;
            } else {
                currentPack = levelPacksModel.CurrentPack() - 1;
            }
            // Maps the pack index to a normalized scroll value by dividing by NumPacks - 2; for
            // example, index 3 with 8 packs gives 3/6 = 0.5. The view clamps results outside 0..1.
            view.SetScrollPosition((float)currentPack / (float)(levelPacksConfig.NumPacks - 2));
        }

    }

}
