/*
 * Button type that BackToGameModule binds to CloseBackToGameButtonMediator.
 */
using PrineRex.Strange;


namespace PrineRex.BackToGame
{
    public class CloseBackToGameButton : TapButton { }
}
