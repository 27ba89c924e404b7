/*
 * Immutable record of an ad being shown, carrying its placement and the provider ID.
 */
namespace PrineRex.Ads
{
	public class AdShowData
	{
		public readonly AdPlacement placement;
		public readonly string provider;

		public AdShowData(AdPlacement placement, string provider)
		{
			this.placement = placement;
			this.provider = provider;
		}
	}
}
