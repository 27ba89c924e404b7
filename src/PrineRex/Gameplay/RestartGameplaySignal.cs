/*
 * Parameterless signal requesting a restart of the current level.
 */
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
	public class RestartGameplaySignal : TapSignal
	{}
}
