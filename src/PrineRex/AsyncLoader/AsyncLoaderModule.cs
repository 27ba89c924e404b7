/*
 * Binds the show and hide loader signals as singletons and maps each to its command, so
 * dispatching HideAsyncLoaderSignal hides the AsyncLoaderWindow.
 */
using strange.extensions.mediation.api;
using PrineRex.Strange;

namespace PrineRex.AsyncLoader {
	public class AsyncLoaderModule : ContextModule {

		public override void MapBindings () {
			injectionBinder.Bind<ShowAsyncLoaderSignal>().ToSingleton();
			injectionBinder.Bind<HideAsyncLoaderSignal>().ToSingleton();

			commandBinder.Bind<ShowAsyncLoaderSignal>().To<ShowAsyncLoaderCommand>();
			commandBinder.Bind<HideAsyncLoaderSignal>().To<HideAsyncLoaderCommand>();
		}
	}
}
