/*
 * Parameterless signal for continuing after a level ends.
 */
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
	public class ContinueGameplaySignal : TapSignal
	{}
}
