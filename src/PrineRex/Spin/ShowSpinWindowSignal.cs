/*
 * Signal carrying one bool, whether the requested spin is the daily one.
 */
using PrineRex.Strange;

namespace PrineRex.Spin
{
	public class ShowSpinWindowSignal : TapSignal<bool>
	{
	}
}
