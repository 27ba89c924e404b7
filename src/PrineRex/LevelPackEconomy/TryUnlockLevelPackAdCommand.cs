/*
 * Unlocks a pack once an ad for the LevelPack placement finishes. If the ad cannot be shown,
 * nothing happens. Otherwise the command is retained and waits on AdCompleteSignal. On a finished
 * ad it records the unlock source, unlocks the pack, loads its first level, shows that pack in the
 * level packs tab and hides the locked window.
 */
using PrineRex.Ads;
using PrineRex.LevelPacks;
using PrineRex.Tab;
using PrineRex.Strange;
using PrineRex.Analytics;
using PrineRex.Gameplay;
using PrineRex.Utils.Structures;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	public class TryUnlockLevelPackAdCommand : TapCommand
	{
		[Inject] private int packID;
		[Inject] private IAdsModel adsModel;
		[Inject] private ShowTabSignal showTabSignal;
		[Inject] private AdCompleteSignal adCompleteSignal;
		[Inject] private LevelPacksModel levelPacksModel;
		[Inject] private ShowLevelPackSignal showLevelPack;

		[Inject] private LoadGameplaySignal loadGameplay;
		[Inject] private WindowModel windowModel;

		public override void Execute()
		{
			if (adsModel.TryShowAd(AdPlacement.LevelPack))
			{
				adCompleteSignal.AddListener(OnAdComplete);
				Retain();
			}
		}
		
		private void OnAdComplete(AdResultData resultData)
		{
			if (resultData.placement == AdPlacement.LevelPack)
			{
				if (resultData.result == AdResult.Finished)
				{
					AnalyticsDataHelper.packUnlockedSource = PackUnlockedSource.Ad;
					levelPacksModel.UnlockPack(packID);
					loadGameplay.Dispatch(new Tuple<int, int>(packID, 0));
					
					showTabSignal.Dispatch(TabType.LevelPacks);
					showLevelPack.Dispatch(packID);
					
					
					windowModel.Hide<LevelPackLockedWindow>();
					
				}
				// Results for other placements are ignored. Any LevelPack result, finished or not,
				// unsubscribes and releases the command.
				adCompleteSignal.RemoveListener(OnAdComplete);
				Release();
			}
		}
	}
}
