/*
 * Empty TapButton subtype that SettingsModule binds to the mediator that opens SettingsWindow.
 */
using PrineRex.Strange;

namespace PrineRex.Home
{
	public class SettingsButton : TapButton
	{
	}
}
