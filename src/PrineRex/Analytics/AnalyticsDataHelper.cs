/*
 * Static state shared across analytics commands and read when later events are built.
 */
using PrineRex.LocalNotifications;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.Analytics
{
	public static class AnalyticsDataHelper
	{
		public static float gameStartTimestamp;
		public static IAPSource iapSource;
		public static PackUnlockedSource packUnlockedSource;
		public static TabType previousTab = TabType.Gameplay;

		#region Properties

		/// <summary>
		/// Seconds since the last game start; while the timestamp is still 0, this equals the time
		/// since startup.
		/// </summary>
		public static float GameTime
		{
			get { return Time.realtimeSinceStartup - gameStartTimestamp; }
		}

		#endregion
	}
}
