/*
 * Asset that only exposes a serialized array of network name strings through DisabledNetworks.
 */
using UnityEngine;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "AppodealConfig.asset", menuName = "PrineRex/AppodealConfig")]
	public class AppodealConfig : Config.AbstractConfig
	{
		[SerializeField]
		private string[] disabledNetworks;

		#region Properties

		public string[] DisabledNetworks
		{
			get { return disabledNetworks; }
		}

		#endregion
	}
}
