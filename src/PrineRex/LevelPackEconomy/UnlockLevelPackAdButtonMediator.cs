/*
 * On a tap, after the base click sound, dispatches the ad-unlock signal with the button's pack ID.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class UnlockLevelPackAdButtonMediator : TapButtonMediator<UnlockLevelPackAdButton>
	{
		[Inject]
		private TryUnlockLevelPackAdSignal tryUnlockLevelPackAd;

		protected override void OnClick()
		{
			tryUnlockLevelPackAd.Dispatch(view.packID);
		}
	}
}
