// Stand-in for the Simple Android Notifications plugin: a notification is kept pending and
// printed; CancelAll clears them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Event }

    public static class NotificationManager
    {
        static readonly List<NotificationParams> pending = new List<NotificationParams>();
        static int lastId;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            NotificationParams p = new NotificationParams
            {
                Id = ++lastId, Delay = delay, Title = title, Message = message, Ticker = message,
                SmallIcon = smallIcon, SmallIconColor = smallIconColor, LargeIcon = "app_icon"
            };
            // The notification never fires or leaves the list when its delay passes, unlike a
            // phone, where it shows then.
            pending.Add(p);
            Console.WriteLine("Notification " + p.Id + " in " + p.Delay + ": " + p.Title + " / " + p.Message);
            return p.Id;
        }

        public static void CancelAll()
        {
            Console.WriteLine("Notifications cancelled: " + pending.Count);
            pending.Clear();
        }
    }
}
