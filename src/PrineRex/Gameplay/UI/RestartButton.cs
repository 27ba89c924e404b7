using PrineRex.Economy;
using PrineRex.Strange;
using PrineRex.UIHelpers;

namespace PrineRex.Gameplay.UI
{
	public class RestartButton : TapButton
	{
	}
}
