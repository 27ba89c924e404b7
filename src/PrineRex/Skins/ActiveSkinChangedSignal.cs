/*
 * Signal with a category index and skin ID, dispatched by SkinsModel after the active skin
 * changes.
 */
using PrineRex.Strange;

namespace PrineRex.Skins
{
	public class ActiveSkinChangedSignal : TapSignal<int, string>
	{
	}
}
