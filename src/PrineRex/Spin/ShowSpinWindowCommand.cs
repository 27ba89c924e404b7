/*
 * Handles ShowSpinWindowSignal: it takes the signal's bool as isDailySpin and creates and shows a
 * SpinWindow built by a SpinWindowConstructor for that flag.
 */
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using PrineRex.Windows;

namespace PrineRex.Spin
{
	public class ShowSpinWindowCommand : TapCommand
	{
		[Inject]
		private bool isDailySpin;

		[Inject]
		private WindowFactory windowFactory;
		
		public override void Execute()
		{
			windowFactory.CreateWindow<SpinWindow, SpinWindowConstructor>(new SpinWindowConstructor(isDailySpin)).Show(0f);
		}
	}
}
