/*
 * Hides the AsyncLoaderWindow through the window model when HideAsyncLoaderSignal is dispatched.
 */
using strange.extensions.command.impl;
using PrineRex.Windows;
using PrineRex.Strange;


namespace PrineRex.AsyncLoader {
	public class HideAsyncLoaderCommand : TapCommand {


		[Inject]
		private WindowModel windowModel;

		public override void Execute() {
			windowModel.Hide<AsyncLoaderWindow>();
		}
	}
}
