/*
 * Binds the notification service and the click signal as singletons. At initialization it turns
 * the service's ID callback into a NotificationClickedSignal dispatch.
 */
using System;
using PrineRex.Strange;

namespace PrineRex.LocalNotifications
{
    public class LocalNotificationsModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<ILocalNotificationsService>().To<UTLocalNotificationsService>().ToSingleton();
            injectionBinder.Bind<NotificationClickedSignal>().ToSingleton();
        }

        /// <summary>
        /// A click is reported with the time the player came in through it.
        /// </summary>
        public override void Initialize()
        {
            var notificationClicked = GetInstance<NotificationClickedSignal>();
            var service = GetInstance<ILocalNotificationsService>();
            // The callback is set before Initialize, so it is in place once the service starts.
            // Plain assignment replaces any handler set earlier. DateTime.Now is local time, taken
            // when the click is reported.
            service.NotificationClicked = id => notificationClicked.Dispatch(new NotificationClickedData(id, DateTime.Now));
            service.Initialize();
        }
    }
}
