/*
 * Controls the panel for one opened pack. On the show signal it copies the pack's data into the
 * panel's info card and animates the panel out from the tapped pack button's height. It then fills
 * the panel with level buttons from the factory and records whether the pack's last level is done.
 * The hide signal, or any tab other than the pack list, closes the panel. On disable, every level
 * button is released to the factory and the view's list is emptied.
 */
using PrineRex.Audio;
using PrineRex.Strange;
using PrineRex.Tab;

namespace PrineRex.LevelPacks {

    public class LevelPackMediator : TapMediator<LevelPackView> {
        
        [Inject]
        private ShowLevelPackSignal showLevelPack;

        [Inject]
        private HideLevelPackSignal hideLevelPack;

        [Inject]
        private LevelPacksConfig levelPacksConfig;

        [Inject]
        private LevelButtonFactory levelButtonFactory;

        [Inject]
        private TabShownSignal tabShown;

        [Inject]
        private LevelPacksModel levelPacksModel;

        [Inject]
        private AudioPlayerModel audioPlayerModel;

        [Inject]
        private AudioClipsConfig audioClipsConfig;
        
        public override void OnRegister() {
            showLevelPack.AddListener(OnShowLevelPack);
            hideLevelPack.AddListener(OnHideLevelPack);
            tabShown.AddListener(OnTabShown);

            view.Hide(animate: false);
        }

        public override void OnRemove() {
            showLevelPack.RemoveListener(OnShowLevelPack);
            hideLevelPack.RemoveListener(OnHideLevelPack);
            tabShown.RemoveListener(OnTabShown);
        }

        private void OnDisable() {
            if(view == null) {
                return;
            }

            foreach (var button in view.LevelButtons) {
                levelButtonFactory.ReleaseInstance(button);
            }
            view.LevelButtons.Clear();
        }

        private void OnShowLevelPack(int packID) {

            LevelPackButtonFactory.SetData(view.LevelPackInfo, levelPacksConfig.GetPack(packID), packID);

            // FindButton looks up the pack button by ID in the static registry, and the panel
            // starts from that button's vertical position.
            view.Show(LevelPackButton.FindButton(packID).transform.position.y);

            view.SetLevelButtons(levelButtonFactory.GetButtons(packID));

            // A pack counts as completed when its last level, index NumLevels - 1, is completed;
            // for example, a 12-level pack checks level 11.
            view.SetPackCompleted(levelPacksModel.IsLevelCompleted(packID, levelPacksConfig.GetPack(packID).NumLevels - 1));

        }

        private void OnHideLevelPack() {
            view.Hide();
        }

        private void OnTabShown(TabType tabType) {
            if(tabType != TabType.LevelPacks) {
                view.Hide(animate: false);
            }
        }

    }

}
