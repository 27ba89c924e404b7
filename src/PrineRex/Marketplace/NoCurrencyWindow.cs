/*
 * Window type with no members of its own; NoCurrencyWindowMediator closes it.
 */
using PrineRex.Windows;

namespace PrineRex.Marketplace
{
    public class NoCurrencyWindow : Window
    {
    }
}
