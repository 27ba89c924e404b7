/*
 * Makes GameplayWonSignal run ShowResultWindowCommand and binds the three result buttons to their
 * mediators. It then lets the base module add its own bindings.
 */
using PrineRex.Gameplay;
using PrineRex.Strange;

namespace PrineRex.Result
{
	public class ResultModule : ContextModule
	{
		public override void MapBindings()
		{
			commandBinder.GetBinding<GameplayWonSignal>().To<ShowResultWindowCommand>();
			mediationBinder.BindView<ResultContinueButton>().ToMediator<ResultContinueButtonMediator>();
			mediationBinder.BindView<ResultRestartButton>().ToMediator<ResultRestartButtonMediator>();
			mediationBinder.BindView<LevelSpinButton>().ToMediator<LevelSpinButtonMediator>();

			base.MapBindings();
		}
	}
}
