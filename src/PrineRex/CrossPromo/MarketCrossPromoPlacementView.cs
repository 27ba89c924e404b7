/*
 * A separate view type, so the marketplace slot gets MarketCrossPromoPlacementMediator.
 */
namespace PrineRex.CrossPromo
{
    public class MarketCrossPromoPlacementView : CrossPromoPlacementView
    {}
}
