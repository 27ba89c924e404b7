/*
 * Continue button whose click opens the result window built by the window factory.
 */
using PrineRex.Result;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Gameplay.UI
{
	public class GameplayContinueButton : TapButton
	{
	}

	public class GameplayContinueButtonMediator : TapButtonMediator<GameplayContinueButton>
	{
		[Inject]
		private WindowFactory windowFactory;

		protected override void OnClick()
		{
			windowFactory.CreateWindow<ResultWindow, ResultWindowConstructor>().Show();
		}

		/// <summary>
		/// This empty override replaces the base PlayClickSFX for this button.
		/// </summary>
		protected override void PlayClickSFX()
		{
		}
	}
}
