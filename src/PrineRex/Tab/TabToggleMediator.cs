/*
 * Connects a TabToggle to the tab model. A click either reports a locked level pack or asks
 * TabModel to show the toggle's tab. Each TabShowingSignal updates the toggle's gameplay mode and
 * active state.
 */
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.LevelPackEconomy;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Tab
{
    public class TabToggleMediator : TapButtonMediator<TabToggle>
    {
        [Inject]
        private TabShowingSignal tabShowing;

        [Inject]
        private HideLevelPackSignal hideLevelPack;

        [Inject]
        private TabModel tabModel;

        [Inject]
        private GameplayModel gameplayModel;

        [Inject]
        private ShowLevelPackLockedSignal showLevelPackLocked;

        public override void OnRegister()
        {
            tabShowing.AddListener(OnTabShowing);
            // The tab listener is added before the base registration runs.
            base.OnRegister();
        }

        public override void OnRemove()
        {
            tabShowing.RemoveListener(OnTabShowing);
        }

        protected override void OnClick()
        {
            // While currentLevel is (-1, -1), Gameplay is not opened and the locked signal is
            // dispatched with -1 instead.
            if (view.tabType == TabType.Gameplay && gameplayModel.currentLevel == new Tuple<int, int>(-1, -1))
            {
                showLevelPackLocked.Dispatch(-1);
            }
            else
            {
                bool sameTab = tabModel.ShowTab(view.tabType, true);
                // Moving to Gameplay from another tab also hides any open level pack. A repeat
                // click on the same tab does not.
                if (!sameTab && view.tabType == TabType.Gameplay) hideLevelPack.Dispatch();
            }
        }

        private void OnTabShowing(TabType tabType)
        {
            // Every toggle enters or leaves gameplay mode together, but only the one whose tabType
            // matches becomes active.
            view.SetGameplayMode(tabType == TabType.Gameplay);
            view.SetActive(view.tabType == tabType);
        }
    }
}
