// Plain stand-in for the OneSignal push service: StartInit/EndInit start it and EndInit registers for
// push through this platform's OneSignalPlatform; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
    public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    internal static OneSignalPlatform platform;
    private readonly string appId;

    private OneSignal(string appId) { this.appId = appId; }

    /// <summary>
    /// The handler is never kept, so no notification ever reaches it; the real SDK calls it
    /// whenever a notification arrives.
    /// </summary>
    public static OneSignal StartInit(string appId, NotificationReceived handler) { return new OneSignal(appId); }

    public void EndInit()
    {
        platform = new OneSignalStandIn(appId);
        platform.SetLogLevel(LOG_LEVEL.INFO, LOG_LEVEL.NONE);
        platform.RegisterForPushNotifications();
    }

    /// <summary>Whether a device has registered for push.</summary>
    public static bool Registered { get { return platform != null && ((OneSignalStandIn)platform).registered; } }
}

internal class OneSignalStandIn : OneSignalPlatform
{
    private readonly string appId;
    internal bool registered;
    private readonly Dictionary<string, string> tags = new Dictionary<string, string>();

    public OneSignalStandIn(string appId) { this.appId = appId; }

    public void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel) { }
    public void RegisterForPushNotifications() { registered = true; Debug.Log("Push: registered for " + appId); }
    public void SendTag(string tagName, string tagValue) { tags[tagName] = tagValue; }
    public void SendTags(IDictionary<string, string> values) { foreach (var pair in values) tags[pair.Key] = pair.Value; }
    public void GetTags() { }
    public void DeleteTag(string key) { tags.Remove(key); }
    public void DeleteTags(IList<string> keys) { foreach (string key in keys) tags.Remove(key); }
    public void IdsAvailable() { }
    public void SetSubscription(bool enable) { registered = enable; }
    public void PostNotification(Dictionary<string, object> data) { }
    public void SyncHashedEmail(string email) { }
    public void PromptLocation() { }
}
