/*
 * Binds NoAdsModel as a singleton and pairs the no-ads views with their mediators. It also runs
 * TryShowNoAdsWindowCommand on every AdCompleteSignal.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.NoAds
{
    public class NoAdsModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<NoAdsModel>().ToSingleton();
            mediationBinder.Bind<NoAdsBtn>().To<NoAdsBtnMediator>();
            mediationBinder.Bind<NoAdsWindow>().To<NoAdsWindowMediator>();
            mediationBinder.Bind<NoAdsWindowButton>().To<NoAdsWindowButtonMediator>();

            this.BindSignalToCommand<AdCompleteSignal, TryShowNoAdsWindowCommand>();
        }
    }
}
