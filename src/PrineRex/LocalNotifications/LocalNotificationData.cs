namespace PrineRex.LocalNotifications
{
    public class LocalNotificationData
    {
        /// <summary>
        /// Seconds from scheduling until the notification fires.
        /// </summary>
        public int notificationTime;
        public string title;
        public string text;
        public int generalNotificationID;
    }
}
