/*
 * Sound-effect toggle mediator: a tap toggles effects, and the view shows the model's
 * effects-enabled flag.
 */
namespace PrineRex.Settings
{
	public class SfxToggleMediator : AudioToggleMediator<SfxToggle>
	{
		protected override void Toggle()
		{
			audioSettingsModel.ToggleSfx();
		}

		protected override bool AudioEnabled { get { return audioSettingsModel.SfxEnabled; } }
	}
}
