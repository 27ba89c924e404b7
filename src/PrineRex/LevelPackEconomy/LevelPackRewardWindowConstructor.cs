/*
 * Fills the reward window for the pack ID given at construction with that pack's reward. The
 * reward is read from the injected LevelPackEconomyConfig when Construct runs.
 */
using JetBrains.Annotations;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	[UsedImplicitly]
	public class LevelPackRewardWindowConstructor : IWindowConstructor<LevelPackRewardWindow>
	{
		[Inject]
		private LevelPackEconomyConfig levelPackEconomyConfig;

		private readonly int packID;

		public LevelPackRewardWindowConstructor(int packID)
		{
			this.packID = packID;
		}

		public void Construct(LevelPackRewardWindow window)
		{
			window.SetReward(levelPackEconomyConfig.GetData(packID).reward);
		}
	}
}
