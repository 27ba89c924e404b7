/*
 * Routes a tap on a pack button by the model's lock state. An unlocked pack is opened through the
 * show signal, and a locked one sends its ID to the locked-pack signal instead.
 */
using PrineRex.Strange;
using PrineRex.LevelPackEconomy;

namespace PrineRex.LevelPacks {

    public class LevelPackButtonMediator : TapButtonMediator<LevelPackButton> {

        [Inject]
        private ShowLevelPackSignal showLevelPack;

        [Inject]
        private LevelPacksModel levelPacksModel;

        [Inject]
        private ShowLevelPackLockedSignal showLevelPackLocked;
        
        protected override void OnClick() {
            if (levelPacksModel.IsPackUnlocked(view.PackID)) {
                showLevelPack.Dispatch(view.PackID);
            } else {
                showLevelPackLocked.Dispatch(view.PackID);
            }
        }

    }

}
