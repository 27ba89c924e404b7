/*
 * Wires the level-pack economy into the context. Each signal for showing a locked or reward
 * window, unlocking a pack by currency or by ad, and claiming a pack reward is bound to its
 * command. The three pack buttons get mediators that dispatch those signals with their pack ID.
 */
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	public class LevelPackEconomyModule : ContextModule
	{
		public override void MapBindings()
		{
			commandBinder.Bind<ShowLevelPackLockedSignal>().To<ShowLevelPackLockedCommand>();
			commandBinder.Bind<ShowLevelPackRewardSignal>().To<ShowLevelPackRewardCommand>();
			commandBinder.Bind<TryUnlockLevelPackCurrencySignal>().To<TryUnlockLevelPackCurrencyCommand>();
			commandBinder.Bind<TryUnlockLevelPackAdSignal>().To<TryUnlockLevelPackAdCommand>();
			commandBinder.Bind<ClaimLevelPackRewardSignal>().To<ClaimLevelPackRewardCommand>();
			// Every shown window runs it; only a result window pays the star reward.
			BindSignalToCommand<WindowShownSignal, TryClaimLevelRewardCommand>();

			mediationBinder.BindView<UnlockLevelPackCurrencyButton>().ToMediator<UnlockLevelPackCurrencyButtonMediator>();
			mediationBinder.BindView<UnlockLevelPackAdButton>().ToMediator<UnlockLevelPackAdButtonMediator>();
			mediationBinder.BindView<ClaimLevelPackRewardButton>().ToMediator<ClaimLevelPackRewardButtonMediator>();
		}
	}
}
