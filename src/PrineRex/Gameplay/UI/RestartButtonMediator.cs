/*
 * A click dispatches the restart signal, which GameplayModule binds to RestartGameplayCommand.
 */
using PrineRex.Strange;

namespace PrineRex.Gameplay.UI
{
	public class RestartButtonMediator : TapButtonMediator<RestartButton>
	{
		[Inject]
		private RestartGameplaySignal restartGameplay;
		
		protected override void OnClick()
		{
			restartGameplay.Dispatch();
		}
	}
}
