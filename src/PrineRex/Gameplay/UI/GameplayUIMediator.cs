/*
 * Passes tab and win state to the gameplay UI view: the gameplay-tab flag on each tab shown, won
 * on a win, and not won on every level load, restarts included.
 */
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay.UI
{
	public class GameplayUIMediator : TapMediator<GameplayUIView>
	{
		[Inject]
		private TabShownSignal tabShown;
		
		[Inject]
		private GameplayWonSignal gameplayWon;

		[Inject]
		private GameplayLoadedSignal gameplayLoaded;
		
		public override void OnRegister()
		{
			tabShown.AddListener(OnTabShown);
			gameplayWon.AddListener(OnGameplayWon);
			gameplayLoaded.AddListener(OnGameplayLoaded);
		}

		public override void OnRemove()
		{
			tabShown.RemoveListener(OnTabShown);
			gameplayWon.RemoveListener(OnGameplayWon);
			gameplayLoaded.RemoveListener(OnGameplayLoaded);
		}

		private void OnTabShown(TabType tabType)
		{
			view.SetGameplayTab(tabType == TabType.Gameplay);
		}

		private void OnGameplayWon(GameplayWinData data)
		{
			view.SetGameplayWon(true);
		}

		private void OnGameplayLoaded(Tuple<int,int> level)
		{
			// Any load, including a restart of the won level, clears the won state so the buttons
			// can return.
			view.SetGameplayWon(false);
		}
	}
}
