using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Offers to unlock a pack with currency or an ad.
	/// </summary>
	public class LevelPackLockedWindow : Window
	{
		[SerializeField]
		private Text title;
		[SerializeField]
		private Text price;
		[SerializeField]
		private UnlockLevelPackCurrencyButton currencyButton;
		[SerializeField]
		private UnlockLevelPackAdButton adButton;

		public void SetData(int packID, string title, int price)
		{
			this.title.text = title;
			this.price.text = price.ToString();
			currencyButton.packID = packID;
			adButton.packID = packID;
		}
	}
}
