/*
 * Binds RaterModel and the Android rater service as singletons, and pairs RateButton views with
 * RateButtonMediator.
 */
using PrineRex.Strange;

namespace PrineRex.Rater
{
	public class RaterModule : ContextModule
	{
		public override void MapBindings()
		{
			injectionBinder.Bind<RaterModel>().ToSingleton();
			injectionBinder.Bind<IRaterService>().To<AndroidRaterService>().ToSingleton();

			mediationBinder.BindView<RateButton>().ToMediator<RateButtonMediator>();
		}
	}
}
