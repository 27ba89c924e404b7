/*
 * Handles a skin tap for a category. An owned skin becomes active, and an unowned one is bought
 * and then made active. Any purchase failure, including a skin missing from the config, opens
 * NoCurrencyWindow.
 */
using PrineRex.Marketplace;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Skins
{
	public class ToggleSkinCommand : TapCommand
	{
		[Inject]
		private int categoryIndex;
		[Inject]
		private string itemID;
		[Inject]
		private SkinsModel skinsModel;
		[Inject]
		private WindowFactory windowFactory;

		public override void Execute()
		{
			if (skinsModel.IsSkinUnlocked(itemID))
				skinsModel.SetActiveSkin(categoryIndex, itemID);
			else if (skinsModel.TryUnlockSkin(categoryIndex, itemID))
				skinsModel.SetActiveSkin(categoryIndex, itemID);
			else
				windowFactory.CreateWindow<NoCurrencyWindow>().Show(0);
		}
	}
}
