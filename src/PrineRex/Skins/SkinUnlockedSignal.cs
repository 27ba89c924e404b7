/*
 * Signal with a category index and skin ID, dispatched by SkinsModel after a skin is bought.
 */
using PrineRex.Strange;

namespace PrineRex.Skins
{
	public class SkinUnlockedSignal : TapSignal<int, string>
	{
	}
}
