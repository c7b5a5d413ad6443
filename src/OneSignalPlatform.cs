using System.Collections.Generic;

/**
  Defines methods which OneSignal.cs will call.
 
  Functions must be defined in each platform extending class.
 
  This can not just be folded directly into OneSignal.cs as interface methods must be
      public and we do not want these exposed in OneSignal.cs.
*/

public interface OneSignalPlatform {
    // Shared
    void SetLogLevel (OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
    void RegisterForPushNotifications ();
    void SendTag (string tagName, string tagValue);
    void SendTags (IDictionary<string, string> tags);
    /// <summary>
    /// Returns void, so tag values cannot come back from this call itself.
    /// </summary>
    void GetTags ();
    void DeleteTag (string key);
    void DeleteTags (IList<string> keys);
    /// <summary>
    /// Likewise returns no ids directly to the caller.
    /// </summary>
    void IdsAvailable ();
    void SetSubscription (bool enable);
    void PostNotification (Dictionary<string, object> data);
    void SyncHashedEmail (string email);
    void PromptLocation ();
}
