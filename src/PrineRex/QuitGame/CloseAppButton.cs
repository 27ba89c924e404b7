/*
 * Marker button view; CloseAppButtonMediator quits the application when the button is tapped.
 */
using PrineRex.Strange;

namespace PrineRex.QuitGame
{
    public class CloseAppButton : TapButton
    {
    }
}
