/*
 * Updates the level label on every gameplay load with the name LevelUtils builds for the loaded
 * level, and stops listening when removed.
 */
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay.UI
{
	public class LevelNumberMediator : TapMediator<LevelNumberView>
	{
		[Inject]
		private GameplayLoadedSignal gameplayLoaded;

		public override void OnRegister()
		{
			gameplayLoaded.AddListener(OnGameplayLoaded);
		}

		public override void OnRemove()
		{
			gameplayLoaded.RemoveListener(OnGameplayLoaded);
		}

		private void OnGameplayLoaded(Tuple<int, int> level)
		{
			view.SetLevelName(LevelUtils.GetLevelName(level));
		}
	}
}
