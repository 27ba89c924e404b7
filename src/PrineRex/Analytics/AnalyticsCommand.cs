/*
 * Base command that gives subclasses the injected analytics service to log through.
 */
using PrineRex.Strange;

namespace PrineRex.Analytics
{
	public class AnalyticsCommand : TapCommand
	{
		[Inject]
		protected IAnalyticsService analyticsService;

		#region Methods

		#endregion
	}
}
