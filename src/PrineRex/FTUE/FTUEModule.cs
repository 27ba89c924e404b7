/*
 * Registers the tutorial model and its refresh signal as singletons. Initialize calls
 * FTUEModel.Init so the model starts listening for gameplay loads.
 */
using PrineRex.Strange;

namespace PrineRex.FTUE
{
    public class FTUERefreshSignal : TapSignal<bool>
    {}

    public class FTUEModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<FTUEModel>().ToSingleton();
            injectionBinder.Bind<FTUERefreshSignal>().ToSingleton();
        }

        public override void Initialize()
        {
            injectionBinder.GetInstance<FTUEModel>().Init();
        }
    }
}
