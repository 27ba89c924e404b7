/*
 * Logs SkinUnlocked with the injected skin ID each time a skin unlock signal fires.
 */
using PrineRex.Skins;

namespace PrineRex.Analytics
{
	public class SkinUnlockedAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private string skinID;

		#region Methods

		public override void Execute()
		{
			analyticsService
				.LogEvent(AnalyticsEvent.Create("SkinUnlocked")
					.Parameter("skinID", skinID));
		}

		#endregion
	}
}
