/*
 * Parameterless hint signals, plus HintsCTARefreshSignal, which carries a bool.
 */
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
	public class HintActivatedSignal : TapSignal
	{}

	public class HintDeactivatedSignal : TapSignal
	{}

	public class ToggleHintSignal : TapSignal
	{}

	public class HintsCTARefreshSignal : TapSignal<bool>
	{}
}
