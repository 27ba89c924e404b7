/*
 * Window type with no members; TryQuitGameButtonMediator creates and shows it.
 */
using PrineRex.Windows;

namespace PrineRex.QuitGame
{
    public class QuitGameWindow : Window
    {
    }
}
