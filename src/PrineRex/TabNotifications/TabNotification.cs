/*
 * Badge on a tab toggle that lights up while any registered UINotification on the same tab is
 * active. UINotifications add and remove themselves through the static methods, and each
 * TabNotification scans that shared list every frame.
 */
using System.Collections.Generic;
using PrineRex.UI;
using UnityEngine;

namespace PrineRex.TabNotifications
{
    public class TabNotification : AbstractUINotification
    {
        private static readonly List<UINotification> notifications = new List<UINotification>();

        private Tab.TabType tabType;

        protected override void Awake()
        {
            // The tab comes from the parent TabToggle and is read once at Awake.
            tabType = GetComponentInParent<Tab.TabToggle>().tabType;
            base.Awake();
        }

        public static void AddUINotification(UINotification notification)
        {
            notifications.Add(notification);
        }

        public static void RemoveUINotification(UINotification notification)
        {
            notifications.Remove(notification);
        }

        protected override void Update()
        {
            Refresh();

            base.Update();
        }

        private void Refresh()
        {
            foreach (var notification in notifications)
            {
                // IsActive is the base flag, which stays true through a UINotification's hide
                // delay, so the tab badge outlasts a hiding item badge.
                if (notification.TabType == tabType && notification.IsActive)
                {
                    Activate();
                    return;
                }
            }

            Deactivate();
        }

        protected override float HideDelay
        {
            // With zero delay, the tab badge hides as soon as no item badge on its tab is active.
            get { return 0f; }
        }
    }
}
