// Stand-in for the UTNotifications plugin: logs the local notifications the app schedules; the host can click one.
using System;
using UnityEngine;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public readonly int id;

        public ReceivedNotification(int id)
        {
            this.id = id;
        }
    }

    public class Manager
    {
        public delegate void OnNotificationClickHandler(ReceivedNotification notification);

        public static Manager Instance { get; } = new Manager();

        public event OnNotificationClickHandler OnNotificationClicked;

        public bool Initialize(bool willHandleReceivedNotifications)
        {
            Debug.Log("[UTNotifications] initialized");
            return true;
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
        {
            Debug.Log("[UTNotifications] scheduled " + id + " at " + DateTime.Now.AddSeconds(triggerInSeconds) + ": " + title);
        }

        public void HideAllNotifications()
        {
            Debug.Log("[UTNotifications] shown notifications hidden");
        }

        public void CancelAllNotifications()
        {
            Debug.Log("[UTNotifications] scheduled notifications cancelled");
        }

        // The player opens the app through the notification with this id.
        public void SimulateClick(int id)
        {
            OnNotificationClicked?.Invoke(new ReceivedNotification(id));
        }
    }
}
