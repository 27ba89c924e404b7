using PrineRex.Strange;

namespace PrineRex.Windows
{
    /// <summary>
    /// The window signals are bound here, before the modules that bind commands to them.
    /// </summary>
    public class WindowModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<WindowModel>().ToSingleton();
            injectionBinder.Bind<WindowFactory>().ToSingleton();
            injectionBinder.Bind<WindowShownSignal>().ToSingleton();
            injectionBinder.Bind<WindowHiddenSignal>().ToSingleton();

            mediationBinder.BindView<WindowCloseButton>().ToMediator<WindowCloseButtonMediator>();
        }
    }
}
