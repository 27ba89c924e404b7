/*
 * Creates and shows a new SettingsWindow on every settings button tap.
 */
using PrineRex.Home;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Settings
{
	public class SettingsButtonMediator : TapButtonMediator<SettingsButton>
	{
		[Inject]
		private WindowFactory windowFactory;

		protected override void OnClick()
		{
			windowFactory.CreateWindow<SettingsWindow>().Show(0);
		}
	}
}
