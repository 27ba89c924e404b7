/*
 * Pairs the quit-flow button views with their mediators: one button opens the quit window, and the
 * other closes the app.
 */
using PrineRex.Strange;

namespace PrineRex.QuitGame
{
    public class QuitGameModule : ContextModule
    {
        public override void MapBindings()
        {
            mediationBinder.BindView<TryQuitGameButon>().ToMediator<TryQuitGameButtonMediator>();
            mediationBinder.BindView<CloseAppButton>().ToMediator<CloseAppButtonMediator>();
        }
    }
}
