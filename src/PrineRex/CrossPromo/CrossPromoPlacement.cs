/*
 * Spots where cross-promotion can be placed: interstitial, banner and market.
 */
namespace PrineRex.CrossPromo
{
    public enum CrossPromoPlacement
    {
        Interstitial,
        Banner,
        Market
    }
}
