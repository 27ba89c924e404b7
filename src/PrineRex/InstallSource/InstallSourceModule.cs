/*
 * Binds the install-source signals and model as singletons. Initialize then starts detection on
 * that single model instance.
 */
using PrineRex.Strange;

namespace PrineRex.InstallSource
{
	public class InstallSourceModule : ContextModule
	{
		public override void MapBindings()
		{
			injectionBinder.Bind<InstallSourceSetSignal>().ToSingleton();
			injectionBinder.Bind<DeepLinkCallbackSignal>().ToSingleton();
			injectionBinder.Bind<InstallSourceModel>().ToSingleton();
		}
		
		public override void Initialize()
		{
			GetInstance<InstallSourceModel>().Initialize();
		}
	}
}
