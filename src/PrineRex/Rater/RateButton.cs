/*
 * Empty TapButton subtype that RaterModule binds to RateButtonMediator to handle rate taps.
 */
using PrineRex.Strange;
namespace PrineRex.Rater
{
	public class RateButton : TapButton
	{
	}
}
