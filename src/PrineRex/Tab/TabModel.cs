using JetBrains.Annotations;
using UnityEngine;

namespace PrineRex.Tab
{
    /// <summary>
    /// Shows one tab page and sends the others back.
    /// </summary>
    [UsedImplicitly]
    public class TabModel
    {
        [Inject]
        private TabShowingSignal tabShowing;

        [Inject]
        private TabShownSignal tabShown;

        public TabType currentTab;

        /// <summary>
        /// Returns whether the tab was already current; with skipIfCurrent it is then left as it
        /// is, without signals.
        /// </summary>
        public bool ShowTab(TabType tabType, bool skipIfCurrent)
        {
            bool isCurrent = currentTab == tabType;
            if (isCurrent && skipIfCurrent)
            {
                return true;
            }

            currentTab = tabType;
            tabShowing.Dispatch(tabType);
            foreach (TabView tabView in Object.FindObjectsOfType<TabView>())
            {
                if (tabView.tabType == tabType)
                {
                    tabView.Activate();
                }
                else
                {
                    tabView.Deactivate();
                }
            }
            tabShown.Dispatch(tabType);
            return isCurrent;
        }
    }
}
