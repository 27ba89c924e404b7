/*
 * Empty signal that the loader module binds as a singleton to HideAsyncLoaderCommand.
 */
using PrineRex.Utils.Structures;
using PrineRex.Strange;

namespace PrineRex.AsyncLoader {
	public class HideAsyncLoaderSignal : TapSignal {
	}
}
