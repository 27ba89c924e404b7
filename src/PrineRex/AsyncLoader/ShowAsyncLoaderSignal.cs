/*
 * Empty signal that the loader module binds as a singleton to ShowAsyncLoaderCommand.
 */
using PrineRex.Utils.Structures;
using PrineRex.Strange;

namespace PrineRex.AsyncLoader {
	public class ShowAsyncLoaderSignal : TapSignal {
	}
}
