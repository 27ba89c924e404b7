/*
 * Button type of its own so the double-prize mediator can be bound to it.
 */
using PrineRex.Strange;

namespace PrineRex.Spin
{
    public class SpinDoubleButton : TapButton
    {
    }
}
