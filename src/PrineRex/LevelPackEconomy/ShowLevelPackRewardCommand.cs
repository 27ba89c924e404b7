/*
 * Opens the level pack reward window for the injected pack id. Unlike the locked window, no -1
 * fallback applies here.
 */
using PrineRex.Windows;
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class ShowLevelPackRewardCommand : TapCommand
	{
		[Inject] private int packID;
		[Inject] private WindowFactory windowFactory;

		public override void Execute()
		{
			windowFactory
				.CreateWindow<LevelPackRewardWindow, LevelPackRewardWindowConstructor>(
					new LevelPackRewardWindowConstructor(packID))
				.Show();
		}
	}
}
