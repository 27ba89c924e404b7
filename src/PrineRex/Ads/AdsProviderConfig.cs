/*
 * Asset mapping each ad placement to its per-platform IDs, with lookups by enum value or by the
 * platform ID string.
 */
using System.Linq;
using UnityEngine;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "AdsProviderConfig.asset", menuName = "PrineRex/AdsProviderConfig")]
	public class AdsProviderConfig : Config.AbstractConfig
	{
		[SerializeField]
		private string androidAppID;
		[SerializeField]
		private string iOSAppID;
		[SerializeField]
		private AdPlacementData[] placements;

		#region Properties

		/// <summary>
		/// Returns the serialized Android app ID.
		/// </summary>
		public string AppID
		{
			get { return androidAppID; }
		}

		public AdPlacementData[] Placements
		{
			get { return placements; }
		}

		#endregion

		#region Methods

		public bool PlacementExists(AdPlacement placement)
		{
			return placements.Any(x => x.Placement == placement);
		}

		/// <summary>
		/// Returns the first entry with that placement, or null when none matches; any later
		/// duplicates are ignored.
		/// </summary>
		public AdPlacementData GetAdPlacementData(AdPlacement placement)
		{
			return placements.FirstOrDefault(data => data.Placement == placement);
		}

		/// <summary>
		/// Matches against ID, which is the platform-specific value, so in an iOS build an Android
		/// ID string finds nothing.
		/// </summary>
		public AdPlacementData GetAdPlacementData(string placementID)
		{
			return placements.FirstOrDefault(data => data.ID == placementID);
		}

		#endregion
	}
}
