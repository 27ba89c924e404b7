/*
 * On click, logs the close with the current tab and hides the back-to-game prompt without changing
 * tabs. BackToGameModel's view counter is not touched, so the prompt can return on a later tab
 * change.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;


namespace PrineRex.BackToGame
{
    public class CloseBackToGameButtonMediator : TapButtonMediator<CloseBackToGameButton>
    {
        [Inject] private HideBackToGameSignal hideBackToGame;
        [Inject] private IAnalyticsService analyticsService;
        [Inject] private TabModel tabModel;


        protected override void OnClick()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("BackToGameClose").Parameter("tab", tabModel.currentTab.ToString()));
            hideBackToGame.Dispatch();
        }
    }
}
