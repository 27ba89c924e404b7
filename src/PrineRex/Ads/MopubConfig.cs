/*
 * Asset holding a serialized array of rewarded network name strings.
 */
using UnityEngine;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "MopubConfig.asset", menuName = "PrineRex/MopubConfig")]
	public class MopubConfig : Config.AbstractConfig
	{
		[SerializeField]
		private string[] rewardedNetworks;
	}
}
