// Stand-in for Area730.Notifications: Android notifications and toasts, which do nothing here.
namespace Area730.Notifications
{
    public enum NotificationDefaults { All = -1 }

    public class NotificationBuilder
    {
        public NotificationBuilder(int id, string title, string text) { }
        public NotificationBuilder setTicker(string ticker) => this;
        public NotificationBuilder setDefaults(int defaults) => this;
        public NotificationBuilder setAlertOnlyOnce(bool once) => this;
        public NotificationBuilder setDelay(long ms) => this;
        public NotificationBuilder setRepeating(bool repeating) => this;
        public NotificationBuilder setAutoCancel(bool autoCancel) => this;
        public NotificationBuilder setSmallIcon(string icon) => this;
        public NotificationBuilder setLargeIcon(string icon) => this;
        public NotificationBuilder setInterval(long ms) => this;
        public NotificationBuilder build() => this;
    }

    public static class AndroidNotifications
    {
        public static void scheduleNotification(NotificationBuilder notification) { }
        public static void showToast(string text) { }
    }
}
