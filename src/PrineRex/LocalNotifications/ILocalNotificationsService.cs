/*
 * Local notification contract; NotificationClicked receives the ID of the clicked notification.
 */
using UnityEngine.Events;

namespace PrineRex.LocalNotifications
{
    public interface ILocalNotificationsService
    {
        UnityAction<int> NotificationClicked { get; set; }
        void Initialize();
    }
}
