/*
 * Feeds star counts to the stars view. Each level load resets it to zero earned out of the stars
 * configured for that level, and every star change passes its two counts straight through.
 * Listeners added in OnRegister are removed in OnRemove.
 */
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay.UI
{
	public class GameplayStarsMediator : TapMediator<GameplayStarsView>
	{
		[Inject]
		private StarsChangedSignal starsChanged;

		[Inject]
		private GameplayLoadedSignal gameplayLoaded;

		[Inject]
		private LevelPacksConfig levelPacksConfig;
		
		public override void OnRegister()
		{
			starsChanged.AddListener(OnStarsChanged);
			gameplayLoaded.AddListener(OnGameplayLoaded);
		}
		
		private void OnGameplayLoaded(Tuple<int, int> level)
		{
			view.SetStars(0, levelPacksConfig.GetLevel(level).stars);
		}

		public override void OnRemove()
		{
			starsChanged.RemoveListener(OnStarsChanged);
			gameplayLoaded.RemoveListener(OnGameplayLoaded);
		}

		private void OnStarsChanged(int stars, int maxStars)
		{
			view.SetStars(stars, maxStars);
		}

	}
}
