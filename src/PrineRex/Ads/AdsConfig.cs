/*
 * Asset holding ad pacing values, measured both in time and in level counts, plus the list of
 * placements allowed to show ads.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PrineRex.Ads
{
	[CreateAssetMenu(fileName = "AdsConfig.asset", menuName = "PrineRex/AdsConfig")]
	public class AdsConfig : Config.AbstractConfig
	{
		[Space]
		public float timeBeforeFirstAd;
		public float timeBetweenAds;
		[Space]
		public int levelsBeforeFirstAd;
		public int levelsBetweenAds;
		[SerializeField]
		private AdPlacement[] enabledPlacements;

		#region Methods

		/// <summary>
		/// This is a linear search, so a placement missing from the serialized array, or an empty
		/// array, counts as disabled.
		/// </summary>
		public bool IsPlacementEnabled(AdPlacement placement)
		{
			return enabledPlacements.Contains(placement);
		}

		#endregion
	}
}
