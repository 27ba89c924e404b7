/*
 * Pays the completion reward of the pack that holds the current level, with the amount taken from
 * the economy config. It then marks that pack's reward as claimed.
 */
using PrineRex.Economy;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class ClaimLevelPackRewardCommand : TapCommand
	{
		[Inject] private EconomyModel economyModel;
		[Inject] private LevelPacksModel levelPacksModel;
		[Inject] private LevelPackEconomyConfig levelPackEconomyConfig;
		[Inject] private GameplayModel gameplayModel;

		public override void Execute()
		{
			// The first element of currentLevel is used as the pack id.
			var completedPackID = gameplayModel.currentLevel.first;
			var reward = levelPackEconomyConfig.GetData(completedPackID).reward;
			economyModel.AddCurrency(reward);

			levelPacksModel.SetRewardClaimed(completedPackID);
		}
	}
}
