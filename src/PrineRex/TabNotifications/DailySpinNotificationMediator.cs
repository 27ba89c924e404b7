/*
 * Each frame copies SpinModel.IsDailySpinAvailable into the daily spin badge.
 * UINotification.SetActive ignores repeated values.
 */
using PrineRex.Spin;
using PrineRex.Strange;

namespace PrineRex.TabNotifications
{
    public class DailySpinNotificationMediator : TapMediator<DailySpinNotification>
    {
        [Inject]
        private SpinModel spinModel;

        private void Update()
        {
            view.SetActive(spinModel.IsDailySpinAvailable);
        }
    }
}
