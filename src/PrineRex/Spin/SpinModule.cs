/*
 * Binds the spin feature: the show signal and the model as singletons, the window and double
 * button to their mediators, and the show signal to the command that opens the window.
 */
using PrineRex.Strange;

namespace PrineRex.Spin
{
    public class SpinModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<ShowSpinWindowSignal>().ToSingleton();
            injectionBinder.Bind<SpinModel>().ToSingleton();
            
            mediationBinder.BindView<SpinWindow>().ToMediator<SpinWindowMediator>();
            mediationBinder.BindView<SpinDoubleButton>().ToMediator<SpinDoubleButtonMediator>();

            commandBinder.Bind<ShowSpinWindowSignal>().To<ShowSpinWindowCommand>();
        }
    }
}
