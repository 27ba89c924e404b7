using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Shows the currency reward of a finished pack until it is claimed.
	/// </summary>
	public class LevelPackRewardWindow : Window
	{
		[SerializeField]
		private Text reward;

		public void SetReward(int reward)
		{
			this.reward.text = "+" + reward;
		}
	}
}
