/*
 * Immutable record of one finished ad: which placement, how it ended and which provider served it.
 */
namespace PrineRex.Ads
{
	public class AdResultData
	{
		public readonly AdPlacement placement;
		public readonly AdResult result;
		public readonly string provider;

		public AdResultData(AdPlacement placement, AdResult result, string provider)
		{
			this.placement = placement;
			this.result = result;
			this.provider = provider;
		}
	}
}
