/*
 * Slides the gameplay buttons in only while the gameplay tab shows and the level is not won, and
 * shows the tap-anywhere object whenever the level is won.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PrineRex.Gameplay.UI
{
	public class GameplayUIView : View
	{
		[SerializeField]
		private RectTransform buttons;
		
		[SerializeField]
		private GameObject tapAnywhereGO;

		private bool gameplayTab;
		private bool gameplayWon;
		
		public void SetGameplayTab(bool gameplayTab)
		{
			this.gameplayTab = gameplayTab;
			Refresh();
		}
		
		public void SetGameplayWon(bool gameplayWon)
		{
			this.gameplayWon = gameplayWon;
			Refresh();
		}

		private void Refresh()
		{
			if(gameplayTab && !gameplayWon)
			{
				ShowButtons();
			}
			else
			{
				HideButtons();
			}
			
			tapAnywhereGO.SetActive(gameplayWon);
		}

		public void ShowButtons()
		{
			if(gameplayWon)
			{
				return;
			}
			
			// Killing running tweens stops a half-finished hide from fighting this show.
			buttons.DOKill();
			buttons.DOScale(1f, 0.25f).SetDelay(0f).SetEase(Ease.OutBack);
			// Shown at y 130 and scale 1, hidden at y -50 and scale 0, both over 0.25 s.
			buttons.DOAnchorPosY(130f, 0.25f).SetDelay(0f).SetEase(Ease.OutBack);
		}
		
		public void HideButtons()
		{
			buttons.DOKill();
			buttons.DOScale(0f, 0.25f).SetEase(Ease.OutBack);
			buttons.DOAnchorPosY(-50f, 0.25f).SetEase(Ease.OutBack);
		}
	}
}
