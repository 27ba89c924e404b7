/*
 * Unlocks a pack by paying its configured price in currency. When TryUseCurrency succeeds, it
 * records the unlock source, unlocks the pack, loads its first level, shows the pack in the level
 * packs tab and hides the locked window. Otherwise it opens the no-currency window.
 */
using PrineRex.Economy;
using PrineRex.LevelPacks;
using PrineRex.Marketplace;
using PrineRex.Tab;
using PrineRex.Strange;
using PrineRex.Analytics;
using PrineRex.Gameplay;
using PrineRex.Utils.Structures;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	public class TryUnlockLevelPackCurrencyCommand : TapCommand
	{
		[Inject] private int packID;
		[Inject] private EconomyModel economyModel;
		[Inject] private LevelPackEconomyConfig levelPackEconomyConfig;
		[Inject] private ShowTabSignal showTabSignal;
		[Inject] private LevelPacksModel levelPacksModel;
		[Inject] private ShowLevelPackSignal showLevelPack;
		
		[Inject] private LoadGameplaySignal loadGameplay;
		[Inject] private WindowFactory windowFactory;
		[Inject] private WindowModel windowModel;
		
		public override void Execute()
		{
			if (economyModel.TryUseCurrency(levelPackEconomyConfig.GetData(packID).price))
			{
				AnalyticsDataHelper.packUnlockedSource = PackUnlockedSource.Currency;
				levelPacksModel.UnlockPack(packID);
				// Level index 0 is the pack's first level, and it is loaded before the tab switch.
				loadGameplay.Dispatch(new Tuple<int, int>(packID, 0));
				
				showTabSignal.Dispatch(TabType.LevelPacks);
				showLevelPack.Dispatch(packID);

				windowModel.Hide<LevelPackLockedWindow>();
			}
			else
			{
				windowFactory.CreateWindow<NoCurrencyWindow>().Show();
			}
		}
	}
}
