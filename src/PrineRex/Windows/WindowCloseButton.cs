using PrineRex.Strange;

namespace PrineRex.Windows
{
    /// <summary>
    /// Closes the window it sits in.
    /// </summary>
    public class WindowCloseButton : TapButton
    {
    }
}
