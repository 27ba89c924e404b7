/*
 * On click, logs the tab the player is leaving, hides the back-to-game prompt and switches to the
 * gameplay tab.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;


namespace PrineRex.BackToGame
{
    public class BackToGameButtonMediator : TapButtonMediator<BackToGameButton>
    {
        [Inject] private ShowTabSignal showTab;
        [Inject] private HideBackToGameSignal hideBackToGame;
        [Inject] private IAnalyticsService analyticsService;
        [Inject] private TabModel tabModel;


        protected override void OnClick()
        {
            // Logged before showTab, so the tab parameter is the tab the click came from.
            analyticsService.LogEvent(AnalyticsEvent.Create("BackToGameClick").Parameter("tab", tabModel.currentTab.ToString()));
        	hideBackToGame.Dispatch();
        	showTab.Dispatch(TabType.Gameplay);
        }
    }
}
