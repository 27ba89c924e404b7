/*
 * Music toggle mediator: a tap toggles music, and the view shows the model's music-enabled flag.
 */
namespace PrineRex.Settings
{
	public class MusicToggleMediator : AudioToggleMediator<MusicToggle>
	{
		protected override void Toggle()
		{
			audioSettingsModel.ToggleMusic();
		}

		protected override bool AudioEnabled { get { return audioSettingsModel.MusicEnabled; } }
	}
}
