/*
 * Marker button view; its mediator opens the QuitGameWindow when it is tapped.
 */
using PrineRex.Strange;

namespace PrineRex.QuitGame
{
    public class TryQuitGameButon : TapButton
    {
    }
}
