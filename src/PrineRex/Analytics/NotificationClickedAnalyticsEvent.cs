/*
 * Logs NotificationClick when a notification is clicked, sending its id and time converted with
 * ToString, so every service receives strings.
 */
using PrineRex.LocalNotifications;

namespace PrineRex.Analytics
{
	public class NotificationClickedAnalyticsEvent : AnalyticsCommand
	{
		#region Fields

		[Inject]
		private NotificationClickedData clickData;

		#endregion

		#region Methods

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent
				.Create("NotificationClick")
				.Parameter("id", clickData.id.ToString())
				.Parameter("time", clickData.time.ToString()));
		}

		#endregion
	}
}
