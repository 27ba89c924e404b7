/*
 * Window subtype with no extra behaviour, used only as a window type.
 */
using PrineRex.Windows;
namespace PrineRex.Rater
{
	public class RaterWindow : Window
	{
	}
}
