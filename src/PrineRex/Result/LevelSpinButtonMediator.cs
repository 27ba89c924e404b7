/*
 * Drives the level spin button. Every frame it enables the button only before the first click, and
 * only if the spin is free or a LevelSpin ad can be shown. A click logs analytics, then either
 * opens the spin window or requests an ad. A finished LevelSpin ad opens the window through the
 * ad-complete listener, which is active from register to remove.
 */
using PrineRex.Ads;
using PrineRex.Analytics;
using PrineRex.Spin;
using PrineRex.Strange;

namespace PrineRex.Result
{
	public class LevelSpinButtonMediator : TapButtonMediator<LevelSpinButton>
	{
		[Inject]
		private IAdsModel adsModel;
		[Inject]
		private SpinModel spinModel;
		[Inject]
		private ShowSpinWindowSignal showSpinWindow;
		[Inject]
		private AdCompleteSignal adComplete;
		[Inject]
		private IAnalyticsService analyticsService;

		/// <summary>
		/// Set on click and never cleared, so the button stays disabled for the rest of this
		/// mediator's life.
		/// </summary>
		private bool clicked;

		public override void OnRegister()
		{
			adComplete.AddListener(OnAdComplete);

			base.OnRegister();
		}

		public override void OnRemove()
		{
			adComplete.RemoveListener(OnAdComplete);

			base.OnRemove();
		}

		private void Update()
		{
			view.Interactable = !clicked && (view.IsSpinFree || adsModel.CanShow(AdPlacement.LevelSpin));
		}

		private void OnAdComplete(AdResultData resultData)
		{
			// Ads for other placements, or ads that did not finish, leave the spin window closed.
			if (resultData.placement != AdPlacement.LevelSpin || resultData.result != AdResult.Finished)
				return;

			showSpinWindow.Dispatch(false);
		}

		protected override void OnClick()
		{
			clicked = true;

			analyticsService.LogEvent(AnalyticsEvent.Create("LevelSpinClick").Parameter("isFree", spinModel.IsLevelSpinFree));

			if (spinModel.IsLevelSpinFree)
				showSpinWindow.Dispatch(false);
			else
				adsModel.TryShowAd(AdPlacement.LevelSpin);
		}
	}
}
