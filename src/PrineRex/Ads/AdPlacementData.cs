using UnityEngine;

namespace PrineRex.Ads
{
	public static class AdPlacementExtensions
	{
		/// <summary>
		/// Get ad type for specific AdPlacement
		/// </summary>
		/// <returns>Ad type</returns>
		public static AdType Type(this AdPlacement placement)
		{
			switch (placement)
			{
				case AdPlacement.Currency:
				case AdPlacement.DoubleSpin:
				case AdPlacement.DoubleGift:
				case AdPlacement.LevelPack:
				case AdPlacement.LevelSpin:
					return AdType.Rewarded;
				case AdPlacement.Level:
				case AdPlacement.Focus:
					return AdType.Interstitial;
				case AdPlacement.Banner:
					return AdType.Banner;
				default:
					return AdType.Interstitial;
			}
		}

		public static bool IsRewarded(this AdPlacement placement)
		{
			return placement.Type() == AdType.Rewarded;
		}

		public static bool IsInterstitial(this AdPlacement placement)
		{
			return placement.Type() == AdType.Interstitial;
		}

		public static bool IsBanner(this AdPlacement placement)
		{
			return placement.Type() == AdType.Banner;
		}
	}

	[System.Serializable]
	public class AdPlacementData
	{
		[SerializeField]
		private AdPlacement placement;
		[SerializeField]
		private string androidID;
		[SerializeField]
		private string iOSID;

		#region Properties

		/// <summary>
		/// Serialized enum value that links this entry to a placement in lookups.
		/// </summary>
		public AdPlacement Placement
		{
			get { return placement; }
		}

		/// <summary>
		/// The iOS ID in an iOS build, else the Android ID.
		/// </summary>
		public string ID
		{
#if UNITY_IOS
			get { return iOSID; }
#else
			get { return androidID; }
#endif
		}

		#endregion
	}
}
