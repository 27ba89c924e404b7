/*
 * Unity-side view that hosts FrameworkContext through TapContextView and adds no members.
 */
using PrineRex.Strange;

namespace PrineRex.Context
{
	public class FrameworkContextView : TapContextView<FrameworkContext>
	{
	
	}
}
