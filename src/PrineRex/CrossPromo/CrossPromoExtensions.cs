/*
 * Maps a placement to its image format. Only the Interstitial placement uses interstitial art, and
 * every other placement uses banner art.
 */
namespace PrineRex.CrossPromo
{
    public static class CrossPromoExtensions
    {
        public static CrossPromoType GetCrossPromoType(this CrossPromoPlacement placement)
        {
            if (placement == CrossPromoPlacement.Interstitial)
            {
                return CrossPromoType.Interstitial;
            }
            return CrossPromoType.Banner;
        }
    }
}
