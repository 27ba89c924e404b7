/*
 * Window type with no members; NoAdsWindowMediator closes it when ads are removed.
 */
using PrineRex.Windows;

namespace PrineRex.NoAds
{
    public class NoAdsWindow : Window
    {
    }
}
