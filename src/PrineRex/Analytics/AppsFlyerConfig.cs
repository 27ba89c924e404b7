/*
 * Asset holding three public key strings: a developer key and one key for each platform.
 */
using UnityEngine;

namespace PrineRex.Analytics
{
	[CreateAssetMenu(fileName = "AppsFlyerConfig.asset", menuName = "PrineRex/AppsFlyerConfig")]
	public class AppsFlyerConfig : Config.AbstractConfig
	{
		public string DEVELOPER_KEY;
		public string ANDROID_KEY;
		public string IOS_KEY;
	}
}
