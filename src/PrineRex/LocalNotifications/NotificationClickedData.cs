/*
 * Immutable record of one notification click: the notification's ID and the moment it was
 * reported.
 */
using System;

namespace PrineRex.LocalNotifications
{
    public class NotificationClickedData
    {
        public readonly int id;
        public readonly DateTime time;

        public NotificationClickedData(int id, DateTime time)
        {
            this.id = id;
            this.time = time;
        }
    }
}
