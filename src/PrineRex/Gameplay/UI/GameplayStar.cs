/*
 * One star icon that swaps between an active and an inactive sprite and color, with a scale pop
 * when it turns on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay.UI
{
	public class GameplayStar : MonoBehaviour
	{
		[SerializeField]
		private Sprite activeSprite;

		[SerializeField]
		private Sprite inactiveSprite;

		[SerializeField]
		private Color inactiveColor = Color.white;
		
		[SerializeField]
		private Color activeColor = Color.white;

		private bool isActive;

		private Image image
		{
			get { return GetComponentInChildren<Image>(); }
		}

		public void SetActive(bool active)
		{
			if(isActive == active)
			{
				return;
			}
			
			if(active)
			{
				// Scales to 1.5 over 0.15 s, then back over 0.15 s; the sprite swap is timed for
				// 0.15 s, at the peak of the pop.
				Sequence seq = DOTween.Sequence();
				seq.Append(transform.DOScale(1.5f, 0.15f).SetEase(Ease.InCubic));
				seq.Append(transform.DOScale(1f, .15f));
				Invoke("SwapToActive", .15f);
			}
			else
			{
				// Cancels a pending swap, so a quick on-then-off cannot end up showing the active
				// sprite.
				CancelInvoke("SwapToActive");
				SwapToInactive();
			}

			isActive = active;
		}

		private void SwapToActive()
		{
			image.sprite = activeSprite;
			image.color = activeColor;
		}

		private void SwapToInactive()
		{
			image.sprite = inactiveSprite;
			image.color = inactiveColor;
		}
	}
}
