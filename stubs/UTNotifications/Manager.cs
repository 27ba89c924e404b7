// Stand-in for the UTNotifications plugin: keeps the scheduled local notifications; the host can click one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public readonly string title;
        public readonly string text;
        public readonly int id;

        public ReceivedNotification(string title, string text, int id)
        {
            this.title = title;
            this.text = text;
            this.id = id;
        }
    }

    public class Manager
    {
        public delegate void OnNotificationClickHandler(ReceivedNotification notification);

        public static Manager Instance { get; } = new Manager();

        public event OnNotificationClickHandler OnNotificationClicked;

        // Pending notifications by id, with their trigger time.
        public readonly Dictionary<int, (DateTime time, ReceivedNotification notification)> Scheduled =
            new Dictionary<int, (DateTime, ReceivedNotification)>();

        public bool Initialize(bool willHandleReceivedNotifications)
        {
            Debug.Log("[UTNotifications] initialized");
            return true;
        }

        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id)
        {
            Scheduled[id] = (triggerDateTime, new ReceivedNotification(title, text, id));
            Debug.Log("[UTNotifications] scheduled " + id + " at " + triggerDateTime + ": " + title);
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
        {
            ScheduleNotification(DateTime.Now.AddSeconds(triggerInSeconds), title, text, id);
        }

        public void HideAllNotifications()
        {
            Debug.Log("[UTNotifications] shown notifications hidden");
        }

        public void CancelAllNotifications()
        {
            Scheduled.Clear();
            Debug.Log("[UTNotifications] scheduled notifications cancelled");
        }

        // The player opens the app through the notification with this id.
        public void SimulateClick(int id)
        {
            ReceivedNotification notification = Scheduled.TryGetValue(id, out var entry)
                ? entry.notification
                : new ReceivedNotification(string.Empty, string.Empty, id);
            Scheduled.Remove(id);
            OnNotificationClicked?.Invoke(notification);
        }
    }
}
