/*
 * Refreshes the gameplay view after every gameplay load, whatever level was loaded, so it picks up
 * the newly loaded scene's camera.
 */
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
	public class GameplayMediator : TapMediator<GameplayView>
	{
		[Inject]
		private GameplayLoadedSignal gameplayLoaded;
		
		public override void OnRegister()
		{
			gameplayLoaded.AddListener(OnGameplayLoaded);
		}

		private void OnGameplayLoaded(Tuple<int, int> level)
		{
		    view.Refresh();
		}
	}
}
