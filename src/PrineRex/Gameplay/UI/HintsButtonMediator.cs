/*
 * Connects the hint button to hint state. It hides the button on tutorial levels, shows the active
 * state and price from HintsModel, and passes call-to-action updates to the view. On click it logs
 * an analytics event, then dispatches the toggle request.
 */
using PrineRex.Analytics;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay.UI
{
	public class HintsButtonMediator : TapButtonMediator<HintsButton>
	{
		[Inject]
		private GameplayLoadedSignal gameplayLoaded;

		[Inject]
		private LevelPacksConfig levelPacksConfig;
		
		[Inject]
		private ToggleHintSignal toggleHint;

		[Inject]
		private HintsCTARefreshSignal hintsCTARefresh;

		[Inject]
		private HintsModel hintsModel;

		[Inject]
		private IAnalyticsService analyticsService;

		[Inject]
		private GameplayModel gameplayModel;
		
		public override void OnRegister()
		{
			gameplayLoaded.AddListener(OnGameplayLoaded);
			hintsCTARefresh.AddListener(OnHintsCTARefresh);
			base.OnRegister();

			// Syncs with HintsModel right away instead of waiting for the next load.
			Refresh();
		}

		public override void OnRemove()
		{
			gameplayLoaded.RemoveListener(OnGameplayLoaded);
			hintsCTARefresh.RemoveListener(OnHintsCTARefresh);
			base.OnRemove();
		}

		private void OnGameplayLoaded(Tuple<int, int> level)
		{
			view.gameObject.SetActive(!levelPacksConfig.GetLevel(level).isTutorial);
			Refresh();
		}

		private void OnHintsCTARefresh(bool cta)
		{
			view.cta = cta;
		}

		private void Refresh()
		{
			view.SetActive(hintsModel.IsHintActive);
			view.SetHintPrice(hintsModel.GetHintPrice());
		}

		protected override void OnClick()
		{
			// The event is chosen from the state before the toggle, so clicking while the hint is
			// off logs HintsEnable.
			if(!hintsModel.IsHintActive)
			{
				analyticsService.LogEvent(AnalyticsEvent.Create("HintsEnable")
					.Parameter("packID", gameplayModel.currentLevel.first)
					.Parameter("levelID", gameplayModel.currentLevel.second));
			}
			else
			{
				analyticsService.LogEvent(AnalyticsEvent.Create("HintsDisable")
					.Parameter("packID", gameplayModel.currentLevel.first)
					.Parameter("levelID", gameplayModel.currentLevel.second));
			}
			
			
			toggleHint.Dispatch();
			// Re-reads HintsModel after the request, so the button shows whatever state the toggle
			// left.
			Refresh();
		}
	}
}
