/*
 * Registers cross-promo wiring: CrossPromoModel as a singleton, and each placement view type with
 * its own mediator. Initialize then calls the model's Init, which sets up the randomizer that
 * GetData relies on.
 */
using PrineRex.Config;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    public class CrossPromoModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<CrossPromoModel>().ToSingleton();
            mediationBinder.BindView<CrossPromoPlacementView>().ToMediator<CrossPromoPlacementMediator>();
            mediationBinder.BindView<MarketCrossPromoPlacementView>().ToMediator<MarketCrossPromoPlacementMediator>();
        }

        public override void Initialize()
        {
            injectionBinder.GetInstance<CrossPromoModel>().Init();
        }
    }
}
