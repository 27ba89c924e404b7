/*
 * Base for commands run on every window show that act only when the shown window's runtime type is
 * exactly T.
 */
using PrineRex.Windows;

namespace PrineRex.Analytics
{
	public abstract class WindowAnalyticsCommand<T> : AnalyticsCommand where T : Window
	{
		#region Fields

		[Inject]
		protected Window window;

		#endregion

		#region Methods

		public sealed override void Execute()
		{
			// This is an exact type match, so a subclass of T is skipped.
			if (window.GetType() == typeof(T))
				ExecuteOnWindow();
		}

		protected abstract void ExecuteOnWindow();

		#endregion

		#region Properties

		public T Window
		{
			get { return window as T; }
		}

		#endregion
	}
}
