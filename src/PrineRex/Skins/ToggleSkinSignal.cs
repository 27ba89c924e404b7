/*
 * Signal with a category index and skin ID, matching the values ToggleSkinCommand injects.
 */
using PrineRex.Strange;

namespace PrineRex.Skins
{
	public class ToggleSkinSignal : TapSignal<int, string>
	{
	}
}
