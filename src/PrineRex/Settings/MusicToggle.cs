/*
 * Empty AudioToggle subtype that SettingsModule binds to MusicToggleMediator.
 */
namespace PrineRex.Settings
{
	public class MusicToggle : AudioToggle
	{
	}
}
