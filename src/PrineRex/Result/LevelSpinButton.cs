/*
 * Spin button view that shows its ad icon only when the spin is not free. When it is not
 * interactable, it hides by setting its canvas group alpha to zero.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Result
{
	public class LevelSpinButton : TapButton
	{
		[SerializeField]
		private GameObject adIcon;

		private bool isSpinFree;

		public void SetData(bool isSpinFree)
		{
			this.isSpinFree = isSpinFree;
			adIcon.SetActive(!isSpinFree);
		}

		public override bool Interactable
		{
			get
			{
				if (CanvasGroup != null)
					return CanvasGroup.interactable;

				return true;
			}
			set
			{
				if (CanvasGroup != null)
				{
					// Alpha is only 0 or 1, so a disabled button disappears rather than dimming.
					// Without a CanvasGroup the setter does nothing and the getter reports true.
					CanvasGroup.alpha = value ? 1 : 0;
					CanvasGroup.interactable = value;
				}
			}
		}

		public bool IsSpinFree
		{
			get { return isSpinFree; }
		}
	}
}
