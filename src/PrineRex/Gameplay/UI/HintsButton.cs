/*
 * Hint button that shows its price and an active marker; the price display hides when the price is
 * 0, as it is once the hint has been used on the level.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

namespace PrineRex.Gameplay.UI
{
	public class HintsButton : TapButton
	{
		[SerializeField]
		private Text hintPrice;
		
		[SerializeField]
		private GameObject hintPriceGO;
		
		[SerializeField]
		private GameObject activeGO;

		public void SetHintPrice(int price)
		{
			hintPrice.text = price.ToString();
			hintPriceGO.SetActive(price > 0);
		}

		public void SetActive(bool active)
		{
			activeGO.SetActive(active);
		}
	}
}
