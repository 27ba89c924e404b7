/*
 * Shows and hides BackToGameView in response to the two back-to-game signals.
 */
using PrineRex.Strange;
using UnityEngine;


namespace PrineRex.BackToGame
{
    public class BackToGameMediator : TapMediator<BackToGameView>
    {
        [Inject] private ShowBackToGameSignal showBackToGame;
        [Inject] private HideBackToGameSignal hideBackToGame;


        public override void OnRegister()
        {
            showBackToGame.AddListener(OnShow);
            hideBackToGame.AddListener(OnHide);
            // Starts hidden without animation, which also makes the view cache its resting Y
            // before any slide.
            view.Hide(false);
        }


        /// <summary>
        /// Unsubscribing here stops signals from reaching a removed view.
        /// </summary>
        public override void OnRemove()
        {
            showBackToGame.RemoveListener(OnShow);
            hideBackToGame.RemoveListener(OnHide);
        }


        private void OnShow()
        {
        	view.Show();
        }


        private void OnHide()
        {
        	view.Hide();
        }
    }
}
