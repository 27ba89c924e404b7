/*
 * Keeps this object's BackHandler enabled only while the current tab is not Gameplay and no level
 * pack is open. The state is recomputed on tab changes and on level pack show and hide.
 */
using PrineRex.Back;
using PrineRex.LevelPacks;
using PrineRex.Strange;

namespace PrineRex.Tab
{
    public class TabToggleBackMediator : TapMediator<TabToggle>
    {
        [Inject]
        private TabShowingSignal tabShowing;

        [Inject]
        private ShowLevelPackSignal showLevelPack;

        [Inject]
        private HideLevelPackSignal hideLevelPack;

        [Inject]
        private TabModel tabModel;

        private BackHandler BackHandler
        {
            // Looked up on every access and may be null, in which case Refresh(bool) does nothing.
            get { return GetComponent<BackHandler>(); }
        }

        public override void OnRegister()
        {
            tabShowing.AddListener(OnTabShowing);
            showLevelPack.AddListener(OnShowLevelPack);
            hideLevelPack.AddListener(OnHideLevelPack);
        }

        public override void OnRemove()
        {
            tabShowing.RemoveListener(OnTabShowing);
            showLevelPack.RemoveListener(OnShowLevelPack);
            hideLevelPack.RemoveListener(OnHideLevelPack);
        }

        private void OnTabShowing(TabType tabType)
        {
            // Reads tabModel.currentTab rather than the signal argument.
            Refresh();
        }

        private void OnShowLevelPack(int packID)
        {
            // An open level pack disables back handling whatever the tab.
            Refresh(false);
        }

        private void OnHideLevelPack()
        {
            Refresh();
        }

        private void Refresh(bool enabled)
        {
            if (BackHandler != null)
            {
                BackHandler.enabled = enabled;
            }
        }

        private void Refresh()
        {
            // For example, hiding a pack while currentTab is Gameplay leaves the handler disabled.
            Refresh(tabModel.currentTab != TabType.Gameplay);
        }
    }
}
