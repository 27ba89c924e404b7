/*
 * On tap, dispatches an ad request for the Level placement, signals gameplay to restart, then
 * hides the result window.
 */
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Result
{
	public class ResultRestartButtonMediator : TapButtonMediator<ResultRestartButton>
	{
		[Inject]
		private WindowModel windowModel;
		[Inject]
		private RestartGameplaySignal restartGameplay;
		[Inject]
		private TryShowAdSignal tryShowAd;

		protected override void OnClick()
		{
			tryShowAd.Dispatch(AdPlacement.Level);
			restartGameplay.Dispatch();
			windowModel.Hide<ResultWindow>();
		}
	}
}
