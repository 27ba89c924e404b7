/*
 * Registers tabs: a single TabModel, three tab signals, ShowTabSignal routed to ShowTabCommand,
 * and mediators for the tab toggle and top bar views.
 */
using PrineRex.Strange;

namespace PrineRex.Tab
{
    public class TabModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<TabModel>().ToSingleton();
            injectionBinder.Bind<ShowTabSignal>().ToSingleton();
            injectionBinder.Bind<TabShowingSignal>().ToSingleton();
            injectionBinder.Bind<TabShownSignal>().ToSingleton();

            commandBinder.Bind<ShowTabSignal>().To<ShowTabCommand>();

            // Two mediators are attached to every TabToggle view.
            mediationBinder.BindView<TabToggle>().ToMediator<TabToggleMediator>().ToMediator<TabToggleBackMediator>();
            mediationBinder.BindView<TopBar>().ToMediator<TopBarMediator>();
        }
    }
}
