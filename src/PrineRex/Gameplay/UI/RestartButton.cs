/*
 * Marker button type; GameplayModule pairs it with RestartButtonMediator.
 */
using PrineRex.Economy;
using PrineRex.Strange;

namespace PrineRex.Gameplay.UI
{
	public class RestartButton : TapButton
	{
	}
}
