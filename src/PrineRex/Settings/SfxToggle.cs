/*
 * Empty AudioToggle subtype that SettingsModule binds to SfxToggleMediator.
 */
namespace PrineRex.Settings
{
	public class SfxToggle : AudioToggle
	{
	}
}
