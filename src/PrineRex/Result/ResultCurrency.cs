/*
 * Shows a positive reward as "+N", for example "+20", and deactivates its game object when the
 * amount is zero or negative.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Result
{
	public class ResultCurrency : MonoBehaviour
	{
		[SerializeField]
		private Text amountText;

		public void SetCurrency(int amount)
		{
			if (amount <= 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				amountText.text = "+" + amount;
			}
		}
	}
}
