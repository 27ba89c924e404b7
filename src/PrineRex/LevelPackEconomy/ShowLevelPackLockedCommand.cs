/*
 * Opens the locked-pack window for the injected pack id, or for the current pack when that id is
 * -1.
 */
using PrineRex.Windows;
using PrineRex.Strange;
using PrineRex.LevelPacks;

namespace PrineRex.LevelPackEconomy
{
	public class ShowLevelPackLockedCommand : TapCommand
	{
		[Inject] private int packID;
		[Inject] private WindowFactory windowFactory;
		[Inject] private LevelPacksModel levelPacksModel;

		public override void Execute()
		{
			var shownPackID = packID;
			// -1 means no specific pack was given, so the model's current pack is shown instead.
			if (shownPackID == -1)
			{
				shownPackID = levelPacksModel.CurrentPack();
			}
			
			windowFactory
				.CreateWindow<LevelPackLockedWindow, LevelPackLockedWindowConstructor>(
					new LevelPackLockedWindowConstructor(shownPackID))
				.Show();
		}
	}
}
