/*
 * Window type that CrossPromoModel.TryShowInterstitial creates; it adds nothing to Window.
 */
using PrineRex.Utils.Structures;
using PrineRex.Windows;

namespace PrineRex.CrossPromo
{
    public class CrossPromoWindow : Window
    {}
}
