/*
 * Wraps the UTNotifications Manager singleton behind ILocalNotificationsService. Initialize takes
 * the manager, hooks its click event and then initializes it, and each click is forwarded as a
 * notification id through NotificationClicked. Clearing and scheduling are both deferred into
 * coroutines started on CoroutineManager, so callers return at once and the manager calls happen a
 * few yields later. The clear coroutine yields four times and the schedule coroutine five, so when
 * both start in the same frame the pending notifications are cancelled before the new ones are
 * scheduled.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UTNotifications;

namespace PrineRex.LocalNotifications
{
    [UsedImplicitly]
    public class UTLocalNotificationsService : ILocalNotificationsService
    {
        private Manager notificationsManager;

        /// <summary>
        /// Set once the click handler is attached, so the finalizer only detaches it after
        /// InitializeManager has run.
        /// </summary>
        private bool callbacksAttached = false;

        /// <summary>
        /// Set by the caller; each click reported by the manager is dispatched here with that
        /// notification's id.
        /// </summary>
        public UnityAction<int> NotificationClicked { get; set; }

        public void Initialize()
        {
            InitializeManager();
        }

        private void InitializeManager()
        {
            notificationsManager = Manager.Instance;
            // Attached before the manager is initialized, so clicks the manager reports after that
            // point reach the handler.
            notificationsManager.OnNotificationClicked += OnNotificationClicked;
            callbacksAttached = true;
            notificationsManager.Initialize(true);
        }

        private void OnNotificationClicked(ReceivedNotification notification)
        {
            NotificationClicked.Dispatch(notification.id);
        }

        private IEnumerator WaitAndClearNotifications()
        {
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            notificationsManager.HideAllNotifications();
            notificationsManager.CancelAllNotifications();
        }

        private IEnumerator WaitAndScheduleNotifications(List<LocalNotificationData> notifications)
        {
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            // Each entry becomes one manager call; an empty list schedules nothing.
            foreach (var notification in notifications)
            {
                notificationsManager.ScheduleNotification(notification.notificationTime, notification.title, notification.text, notification.generalNotificationID);
            }
        }

        public void ClearNotifications()
        {
            CoroutineManager.StartCoroutine(WaitAndClearNotifications());
        }

        public void ScheduleNotifications(List<LocalNotificationData> notifications)
        {
            CoroutineManager.StartCoroutine(WaitAndScheduleNotifications(notifications));
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes this object, not at a fixed point in the
        /// app's life.
        /// </summary>
        ~UTLocalNotificationsService()
        {
            if (callbacksAttached && notificationsManager != null)
            {
                notificationsManager.OnNotificationClicked -= OnNotificationClicked;
            }
        }
    }
}
