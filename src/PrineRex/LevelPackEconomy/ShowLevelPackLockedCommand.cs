using PrineRex.Windows;
using PrineRex.Strange;
using PrineRex.LevelPacks;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Opens the locked window for a pack, using the current pack when given -1.
	/// </summary>
	public class ShowLevelPackLockedCommand : TapCommand
	{
		[Inject] private int packID;
		[Inject] private WindowFactory windowFactory;
		[Inject] private LevelPacksModel levelPacksModel;

		public override void Execute()
		{
			var p = packID;
			if (p == -1)
			{
				p = levelPacksModel.CurrentPack();
			}
			
			windowFactory
				.CreateWindow<LevelPackLockedWindow, LevelPackLockedWindowConstructor>(
					new LevelPackLockedWindowConstructor(p))
				.Show();
		}
	}
}
