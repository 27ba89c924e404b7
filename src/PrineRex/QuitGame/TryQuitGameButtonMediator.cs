/*
 * Creates and shows a new QuitGameWindow through the window factory on each tap.
 */
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.QuitGame
{
    public class TryQuitGameButtonMediator : TapButtonMediator<TryQuitGameButon>
    {
        [Inject] private WindowFactory windowFactory;
        
        protected override void OnClick()
        {
            windowFactory.CreateWindow<QuitGameWindow>().Show();
        }
    }
}
