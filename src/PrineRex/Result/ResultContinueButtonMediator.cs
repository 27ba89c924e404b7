/*
 * On tap, dispatches an ad request for the Level placement, signals gameplay to continue, then
 * hides the result window.
 */
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Result
{
	public class ResultContinueButtonMediator : TapButtonMediator<ResultContinueButton>
	{
		[Inject]
		private ContinueGameplaySignal continueGameplay;
		[Inject]
		private WindowModel windowModel;
		[Inject]
		private TryShowAdSignal tryShowAd;

		protected override void OnClick()
		{
			tryShowAd.Dispatch(AdPlacement.Level);
			continueGameplay.Dispatch();
			windowModel.Hide<ResultWindow>();
		}
	}
}
