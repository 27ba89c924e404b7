/*
 * On a tap, asks WindowModel to hide the nearest Window found on the button itself or above it in
 * the hierarchy.
 */
using PrineRex.Strange;

namespace PrineRex.Windows
{
    public class WindowCloseButtonMediator : TapButtonMediator<WindowCloseButton>
    {
        [Inject]
        private WindowModel windowModel;

        protected override void OnClick()
        {
            windowModel.Hide(view.GetComponentInParent<Window>());
        }
    }
}
