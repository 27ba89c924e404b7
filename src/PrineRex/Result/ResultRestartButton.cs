/*
 * Empty TapButton subtype that ResultModule binds to ResultRestartButtonMediator.
 */
using PrineRex.Strange;
namespace PrineRex.Result
{
	public class ResultRestartButton : TapButton
	{
	}
}
