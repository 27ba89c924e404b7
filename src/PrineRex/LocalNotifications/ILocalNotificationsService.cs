using System.Collections.Generic;
using UnityEngine.Events;

namespace PrineRex.LocalNotifications
{
    public interface ILocalNotificationsService
    {
        UnityAction<int> NotificationClicked { get; set; }
        void Initialize();
        void ClearNotifications();
        void ScheduleNotifications(List<LocalNotificationData> notifications);
    }
}
