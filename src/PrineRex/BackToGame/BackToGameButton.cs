/*
 * Button type that BackToGameModule binds to BackToGameButtonMediator.
 */
using PrineRex.Strange;


namespace PrineRex.BackToGame
{
    public class BackToGameButton : TapButton { }
}
