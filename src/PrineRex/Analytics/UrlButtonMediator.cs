/*
 * Logs UrlButtonClick with the button's URL whenever a mediated UrlButton is clicked, reading
 * view.Url at click time.
 */
using GameAnalyticsSDK;
using PrineRex.Config;
using PrineRex.Strange;
using PrineRex.Utils.UI;
using UnityEngine;

namespace PrineRex.Analytics
{
	public class UrlButtonMediator : TapButtonMediator<UrlButton>
	{
		#region Fields

		[Inject]
		private IAnalyticsService analyticsService;

		#endregion

		#region Methods

		protected override void OnClick()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("UrlButtonClick")
				.Parameter("url", view.Url));
		}

		#endregion
	}
}
