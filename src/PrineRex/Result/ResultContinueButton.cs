/*
 * Empty TapButton subtype that ResultModule binds to ResultContinueButtonMediator.
 */
using PrineRex.Strange;

namespace PrineRex.Result
{
	public class ResultContinueButton : TapButton
	{
	}
}
