/*
 * Tracks whether the hint is on and whether it was turned on for the current level; once it has
 * been turned on, it costs nothing until another level loads. Toggles dispatch activated or
 * deactivated signals, a level load keeps or drops the hint, and a 15-second timer raises a
 * call-to-action signal while the hint is off.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using PrineRex.Economy;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Gameplay
{
	[UsedImplicitly]
	public class HintsModel
	{
		[Inject]
		private HintActivatedSignal hintActivated;
		
		[Inject]
		private HintDeactivatedSignal hintDeactivated;
		
		[Inject]
		private GameplayLoadedSignal gameplayLoaded;

		[Inject]
		private HintsCTARefreshSignal hintsCTARefresh;

		[Inject]
		private TabShownSignal tabShown;

		[Inject]
		private EconomyModel economyModel;

		private Tuple<int, int> currentLevel;
		/// <summary>
		/// Set on activation and cleared only when a different level loads; GetHintPrice returns 0
		/// while it is set.
		/// </summary>
		private bool wasHintActivated;
		private bool isHintActive;
		private Coroutine ctaCoroutine;

		
		private const float CTA_DELAY = 15f;
		
		public void Init()
		{
			gameplayLoaded.AddListener(OnGameplayLoaded);
			tabShown.AddListener(OnTabShown);
		}

		public void ToggleHint()
		{
			isHintActive = !isHintActive;

			if(isHintActive)
			{
				hintActivated.Dispatch();
			}
			else
			{
				hintDeactivated.Dispatch();
			}

			if(isHintActive)
			{
				wasHintActivated = true;
			}

			RefreshCTA();
		}

		public bool IsHintActive
		{
			get { return isHintActive; }
		}

		public bool WasHintActivated
		{
			get { return wasHintActivated; }
		}

		public int GetHintPrice()
		{
			if(wasHintActivated)
			{
				return 0;
			}

			return economyModel.GetHintPrice();
		}

		private void OnGameplayLoaded(Tuple<int, int> level)
		{
			if(isHintActive)
			{
				// Compared by value, so a reload of the same level keeps the hint.
				if(currentLevel != level)
				{
					ToggleHint();
				}
				else
				{
					// The same level was reloaded, so the hint stays on and is announced again for
					// the new scene.
					hintActivated.Dispatch();
				}
			}

			if(currentLevel != level)
			{
				// A different level means the hint has to be paid for again.
				wasHintActivated = false;
			}

			currentLevel = level;
			RefreshCTA();
		}
		
		private void OnTabShown(TabType tabType)
		{
			if(tabType == TabType.Gameplay)
			{
				RefreshCTA();
			}
			else
			{
				StopCTA();
			}
		}

		private void RefreshCTA()
		{
			// Clears the call-to-action and restarts the timer, so it shows only after 15 s with
			// the hint off.
			StopCTA();
			if(!isHintActive)
			{
				ctaCoroutine = CoroutineManager.StartCoroutine(StartCTAAfter(CTA_DELAY));
			}
		}

		private void StopCTA()
		{
			if(ctaCoroutine != null)
			{
				CoroutineManager.StopCoroutine(ctaCoroutine);
			}

			ctaCoroutine = null;
			hintsCTARefresh.Dispatch(false);
		}

		private IEnumerator StartCTAAfter(float delay)
		{
			yield return new WaitForSeconds(delay);
			hintsCTARefresh.Dispatch(true);
			// Cleared after firing, so StopCTA does not try to stop a finished coroutine.
			ctaCoroutine = null;
		}
	}
}
