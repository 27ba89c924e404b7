/*
 * Decides when the back-to-game prompt appears. Leaving the gameplay tab for another tab schedules
 * a show after 3 seconds. A saved counter limits this to three shows across sessions. Any tab
 * change or level pack opening first hides the prompt and cancels a pending show.
 */
using System.Collections;
using JetBrains.Annotations;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using UnityEngine;


namespace PrineRex.BackToGame
{
    [UsedImplicitly]
    public class BackToGameModel
    {
        private const int NUM_VIEWS = 3;
        private const float DELAY = 3f;

        [Inject] private ShowBackToGameSignal showBackToGame;
        [Inject] private HideBackToGameSignal hideBackToGame;
        [Inject] private TabShowingSignal tabShowing;
        [Inject] private ShowLevelPackSignal showLevelPack;

        private Coroutine showCor;

        private readonly IntPP viewCounter = new IntPP("BackToGame.ViewCounter", 0);
        private TabType currentTab = TabType.Gameplay;


        public void Init()
        {
        	tabShowing.AddListener(OnTabShowing);
            showLevelPack.AddListener(OnShowLevelPack);
        }


        private void OnTabShowing(TabType tabType)
        {
            Reset();

            // currentTab still holds the previous tab here. With the counter at 2, moving from
            // gameplay to another tab schedules one last show, and the counter then reaches 3.
            if(currentTab == TabType.Gameplay
               && tabType != TabType.Gameplay
               && viewCounter < NUM_VIEWS)
            {
                showCor = CoroutineManager.StartCoroutine(ShowAfter(DELAY));
            }

            currentTab = tabType;
        }


        private void OnShowLevelPack(int packID)
        {
            Reset();
        }


        private IEnumerator ShowAfter(float delay)
        {
            yield return new WaitForSeconds(delay);

            showBackToGame.Dispatch();
            // The counter goes up only when the prompt is actually shown, not when a show is
            // scheduled.
            viewCounter.Value++;
        }


        private void Reset()
        {
            hideBackToGame.Dispatch();

            // Stopping the pending coroutine keeps a quick tab switch from showing the prompt over
            // the new tab.
            if(showCor != null)
            {
                CoroutineManager.StopCoroutine(showCor);
            }
            showCor = null;
        }
    }
}
