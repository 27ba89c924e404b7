/*
 * Awards star rewards, but only when the injected window is a ResultWindow. The claim is recorded
 * at once, while the currency is added one second later in a coroutine. Retain and Release keep
 * the command alive across that wait.
 */
using PrineRex.Economy;
using PrineRex.LevelPacks;
using System.Collections;
using PrineRex.Gameplay;
using PrineRex.Result;
using PrineRex.Strange;
using UnityEngine;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	public class TryClaimLevelRewardCommand : TapCommand
	{
		[Inject] 
		private Window window;
		[Inject]
		private EconomyModel economyModel;
		[Inject]
		private LevelPacksModel levelPacksModel;
		[Inject]
		private LevelPackEconomyConfig levelPackEconomyConfig;
		[Inject]
		private GameplayModel gameplayModel;
		
		public override void Execute()
		{
			if (window is ResultWindow)
			{
				CoroutineManager.StartCoroutine(Claim());
			}
		}

		private IEnumerator Claim()
		{
			Retain();
			
			var packID = gameplayModel.winData.packID;
			var levelID = gameplayModel.winData.levelID;
			var stars = gameplayModel.winData.stars;
			
			var starsRewardsClaimed = levelPacksModel.SetLevelRewardClaimed(packID, levelID, stars);
			// SetLevelRewardClaimed returns a count that is multiplied by the per-star amount. For
			// example, 2 at starRewardAmount 5 gives 10, and 0 adds nothing.
			var reward = starsRewardsClaimed * levelPackEconomyConfig.starRewardAmount;
			
			yield return new WaitForSeconds(1f);
			if (reward > 0)
			{
				economyModel.AddCurrency(reward);
			}

			Release();
		}
	}
}
