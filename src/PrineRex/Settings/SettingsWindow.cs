/*
 * Window subtype with no extra behaviour, used only as the settings window type.
 */
using PrineRex.Windows;

namespace PrineRex.Settings
{
	public class SettingsWindow : Window
	{
	}
}
