using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	public class ClaimLevelPackRewardButtonMediator : TapButtonMediator<ClaimLevelPackRewardButton>
	{
		[Inject]
		private ClaimLevelPackRewardSignal claimLevelPackReward;
		[Inject]
		private ContinueGameplaySignal continueGameplay;
		[Inject]
		private WindowModel windowModel;

		protected override void OnClick()
		{
			// Claims first, so the continue that follows finishes the pack reward sequence.
			claimLevelPackReward.Dispatch();
			continueGameplay.Dispatch();
			windowModel.Hide<LevelPackRewardWindow>();
		}
	}
}
