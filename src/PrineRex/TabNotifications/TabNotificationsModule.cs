/*
 * Registers the tab notification bindings: one shared SkinNotificationModel, and a mediator for
 * each of the three item badge types.
 */
using PrineRex.Strange;

namespace PrineRex.TabNotifications
{
    public class TabNotificationsModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<SkinNotificationModel>().ToSingleton();

            mediationBinder.BindView<DailySpinNotification>().ToMediator<DailySpinNotificationMediator>();
            mediationBinder.BindView<RewardedCurrencyNotification>().ToMediator<RewardedCurrencyNotificationMediator>();
            mediationBinder.BindView<SkinNotification>().ToMediator<SkinNotificationMediator>();
        }
    }
}
