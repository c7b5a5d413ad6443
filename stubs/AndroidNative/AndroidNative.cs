// Plain stand-in for the Android Native plugin: ads, Google Play sign-in and leaderboards, and sharing are
// services that can't be had here. Each answers at once on the engine's clock and prints what it does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    public static class Singleton<T> where T : class, new()
    {
        private static T instance;
        private static int generation = -1;

        /// <summary>One per run of the engine: a fresh engine gets fresh services.</summary>
        public static T Instance
        {
            get
            {
                if (generation != Host.Generation) { instance = new T(); generation = Host.Generation; }
                return instance;
            }
        }
    }
}

public enum GADBannerSize { BANNER, IAB_MRECT }

public class GoogleMobileAdBanner
{
    public bool ShowOnLoad { get; set; }
    public bool IsOnScreen { get; private set; }
    public readonly GADBannerSize Size;

    public GoogleMobileAdBanner(GADBannerSize size) { Size = size; }

    public void Show() { IsOnScreen = true; Debug.Log("Ads: banner " + Size + " shown"); }
    public void Hide() { IsOnScreen = false; Debug.Log("Ads: banner " + Size + " hidden"); }
}

public static class AndroidAdMob
{
    public static AndroidAdMobController Client { get { return SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance; } }
}

/// <summary>A load finishes on the next frame (through a helper object), a shown ad is closed at once.</summary>
public class AndroidAdMobController
{
    public event Action OnInterstitialLoaded = delegate { };
    public event Action OnInterstitialFailedLoading = delegate { };
    public event Action OnInterstitialClosed = delegate { };
    public event Action OnRewardedVideoLoaded = delegate { };
    public event Action OnRewardedVideoAdClosed = delegate { };

    /// <summary>Whether a load request gets an ad; a test may say no.</summary>
    public bool AdsAvailable = true;
    public int InterstitialsShown, RewardedVideosShown;

    public void Init(string bannerId) { Debug.Log("Ads: init"); }
    public void SetInterstisialsUnitID(string id) { }
    public void SetRewardedVideoAdUnitID(string id) { }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner(size); }

    public void LoadInterstitialAd()
    {
        NextFrame(() => { if (AdsAvailable) OnInterstitialLoaded(); else OnInterstitialFailedLoading(); });
    }

    public void ShowInterstitialAd()
    {
        // Here the interstitial counts as shown and OnInterstitialClosed fires within the same
        // call; with the real plugin an ad is displayed and closed is raised later, when the
        // player dismisses it.
        InterstitialsShown++;
        Debug.Log("Ads: interstitial shown and closed");
        OnInterstitialClosed();
    }

    public void LoadRewardedVideo()
    {
        NextFrame(() => { if (AdsAvailable) OnRewardedVideoLoaded(); });
    }

    public void ShowRewardedVideo()
    {
        // Likewise the rewarded video closes within this call instead of when the player leaves
        // it.
        RewardedVideosShown++;
        Debug.Log("Ads: rewarded video shown and closed");
        OnRewardedVideoAdClosed();
    }

    internal static void NextFrame(Action action)
    {
        var go = new GameObject("AdLoader");
        UnityEngine.Object.DontDestroyOnLoad(go);
        go.AddComponent<AdCallback>().action = action;
    }

    private class AdCallback : MonoBehaviour
    {
        public Action action;

        void Update()
        {
            Destroy(gameObject);
            action();
        }
    }
}

public enum GPConnectionState { STATE_UNCONNECTED, STATE_CONNECTED, STATE_DISCONNECTED, STATE_CONNECTING }

public class GooglePlayConnection
{
    public static GooglePlayConnection Instance { get { return SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance; } }
    private GPConnectionState state = GPConnectionState.STATE_UNCONNECTED;
    private event Action connected = delegate { };

    public static GPConnectionState State { get { return Instance.state; } }
    public static event Action ActionPlayerConnected { add { Instance.connected += value; } remove { Instance.connected -= value; } }

    /// <summary>Sign-in answers on the next frame.</summary>
    public void Connect()
    {
        // Sign-in here always succeeds on the next frame with no account prompt; the real Google
        // Play sign-in can fail or be cancelled.
        AndroidAdMobController.NextFrame(() =>
        {
            state = GPConnectionState.STATE_CONNECTED;
            Debug.Log("Google Play: connected");
            connected();
        });
    }
}

public class GooglePlayManager
{
    public static GooglePlayManager Instance { get { return SA.Common.Pattern.Singleton<GooglePlayManager>.Instance; } }

    public readonly List<string> ShownBoards = new List<string>();
    public readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();

    public void ShowLeaderBoardById(string id) { ShownBoards.Add(id); Debug.Log("Google Play: leaderboard " + id); }
    public void ShowLeaderBoardsUI() { ShownBoards.Add("all"); Debug.Log("Google Play: all leaderboards"); }

    public void SubmitScore(string leaderboardName, long score)
    {
        if (!BestScores.TryGetValue(leaderboardName, out long best) || score > best) BestScores[leaderboardName] = score;
        Debug.Log("Google Play: score " + score + " to " + leaderboardName);
    }
}

public static class AndroidSocialGate
{
    public static List<string> Shared { get { return SA.Common.Pattern.Singleton<List<string>>.Instance; } }

    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageName)
    {
        Shared.Add(message);
        Debug.Log("Share: " + caption);
    }
}
