// Stand-in for the Plugin.AzurePushNotification package (not served here): registration records
// the tags; the stand-in phone (stubs/Host, command `push TITLE BODY`) delivers a message as an
// Android push would, with Data {title, body}.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.AzurePushNotification
{
    public class AzurePushNotificationTokenEventArgs : EventArgs
    {
        public AzurePushNotificationTokenEventArgs(string token) => Token = token;
        public string Token { get; }
    }

    public class AzurePushNotificationDataEventArgs : EventArgs
    {
        public AzurePushNotificationDataEventArgs(IDictionary<string, object> data) => Data = data;
        public IDictionary<string, object> Data { get; }
    }

    public delegate void AzurePushNotificationTokenEventHandler(object source, AzurePushNotificationTokenEventArgs e);
    public delegate void AzurePushNotificationDataEventHandler(object source, AzurePushNotificationDataEventArgs e);

    public interface IAzurePushNotification
    {
        event AzurePushNotificationTokenEventHandler OnTokenRefresh;
        event AzurePushNotificationDataEventHandler OnNotificationReceived;
        string[] Tags { get; }
        Task RegisterAsync(string[] tags);
    }

    public static class CrossAzurePushNotification
    {
        public static StandInPushNotification Current { get; } = new StandInPushNotification();
    }

    public class StandInPushNotification : IAzurePushNotification
    {
        public event AzurePushNotificationTokenEventHandler OnTokenRefresh;
        public event AzurePushNotificationDataEventHandler OnNotificationReceived;

        public string[] Tags { get; private set; } = new string[0];

        public Task RegisterAsync(string[] tags)
        {
            Tags = tags;
            OnTokenRefresh?.Invoke(this, new AzurePushNotificationTokenEventArgs(Guid.NewGuid().ToString()));
            return Task.CompletedTask;
        }

        /// <summary>A message from the push service, as Android hands it over.</summary>
        public void Receive(string title, string body) =>
            OnNotificationReceived?.Invoke(this, new AzurePushNotificationDataEventArgs(
                new Dictionary<string, object> { ["title"] = title, ["body"] = body }));
    }
}
