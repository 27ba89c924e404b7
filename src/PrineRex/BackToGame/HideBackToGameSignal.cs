/*
 * Signal that hides the back-to-game prompt; BackToGameModel dispatches it on every reset.
 */
using PrineRex.Strange;


namespace PrineRex.BackToGame
{
    public class HideBackToGameSignal : TapSignal { }
}
