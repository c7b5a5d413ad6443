/*
 * Covers the remaining main-menu features: the garage, rate-us counting, paid packages, external
 * links, leaderboards, ad banners and interstitials, persistent managers, the local save file,
 * push registration and session time, the connectivity probe, OS version parsing and the story
 * sequence. Most tests open the menu, send button names to MainMenuButtons and then check
 * PlayerPrefs, opened URLs, the log or recorded exceptions. Some build small scenes by hand with
 * Scenes.Obj and Scenes.Add and fill private fields with Scenes.Set. The connectivity test runs a
 * local HttpListener on a worker thread that answers exactly two requests.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuMoreTests : Engine
{
    [Fact]
    public void M7_M8_GarageWalksTheBikesAndBuysOnlyWithEnoughMoney()
    {
        MainMenuUIController ui = MainMenu();
        Send("MainMenuButtons", "GaragesBtn");
        Run(0.2f);
        // One step forward from the default shows a $5000 bike with its buy block and no play
        // button. Trying to buy it with the default 2000 leaves the money and the chosen bike
        // unchanged and plays the need-more-money tween forward once.
        Send("MainMenuButtons", "ChooseNextBike");
        Assert.Equal("Sisuku DR200S", Text(ui, "bikeNameGarageLbl"));
        Assert.Equal("$5000", Text(ui, "bikePriceGarageLbl"));
        Assert.True(Get<GameObject>(ui, "buySuzukiDR200SBlock_GO").activeSelf);
        Assert.False(Get<GameObject>(ui, "playBtnFromGarage_GO").activeSelf);
        Send("MainMenuButtons", "BuySUZUKIDR200S");
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Equal(1, Get<UIPlayTween>(ui, "youNeedMoreMoneyBlock_PT").playedForward);
        Assert.Equal("Vespa", PlayerPrefs.GetString("MotorbikeName"));
        // Two steps back from the $5000 bike reach another bike. At 25000 its purchase takes the
        // whole balance, marks it bought, makes it the chosen bike and shows the play button.
        Send("MainMenuButtons", "ChoosePreviousBike");
        Send("MainMenuButtons", "ChoosePreviousBike");
        Assert.Equal("Harlev Dawibson Night-Rod", Text(ui, "bikeNameGarageLbl"));
        PlayerPrefs.SetInt("TotalMoney", 25000);
        Send("MainMenuButtons", "BuyHarleyDavidsonNR");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsHarleyDavidsonNRAlreadyBought"));
        Assert.Equal("HarleyDavidsonNR", PlayerPrefs.GetString("MotorbikeName"));
        Assert.True(Get<GameObject>(ui, "playBtnFromGarage_GO").activeSelf);
        // The money labels refresh on the next frame and format the balance as "$ 0".
        Host.Frame();
        Assert.Equal("$ 0", Text(ui, "totalMoneyGarageLabel"));
        Assert.Equal("$ 0", Text(ui, "totalMoneyMainMenuLabel"));
        // 8499 is short of the price of the bike three steps on, so that purchase leaves the money
        // unchanged, and the stored bike name then reads as the default. Leaving the garage resets
        // the displayed bike to the default, and reopening it shows the play button again.
        PlayerPrefs.SetInt("TotalMoney", 8499);
        Send("MainMenuButtons", "ChooseNextBike");
        Send("MainMenuButtons", "ChooseNextBike");
        Send("MainMenuButtons", "ChooseNextBike");
        Send("MainMenuButtons", "BuyBMW1100R");
        Assert.Equal(8499, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Equal("Vespa", PlayerPrefs.GetString("MotorbikeName"));
        Send("MainMenuButtons", "BackBtnToMenu");
        Run(0.2f);
        Assert.Equal("Vespa 125 Primavera", Text(ui, "bikeNameGarageLbl"));
        Send("MainMenuButtons", "GaragesBtn");
        Run(0.2f);
        Assert.True(Get<GameObject>(ui, "playBtnFromGarage_GO").activeSelf);
    }

    [Fact]
    public void M9_RateUsShowsAfterTheThresholdAndNotNowMovesIt()
    {
        // NumOfPlayings rises by one per main-menu start: 5 becomes 6 on the first start, with no
        // rate-us panel, and 7 on the reload, where the panel appears.
        PlayerPrefs.SetInt("NumOfPlayings", 5);
        MainMenuUIController ui = MainMenu();
        Assert.False(Get<GameObject>(ui, "rateUsPanel_GO").activeSelf);
        Load("MainMenu");
        Assert.Equal(7, PlayerPrefs.GetInt("NumOfPlayings"));
        ui = Find<MainMenuUIController>("MainMenuController");
        Assert.True(Get<GameObject>(ui, "rateUsPanel_GO").activeSelf);
        // Not now hides the panel and stores a next showing count between 9 and 13, which is 2 to
        // 6 starts past the current 7. Rating opens the store page, and after that a reload no
        // longer raises the count from 7.
        Send("MainMenuButtons", "NotNowRateUsBtn");
        int next = PlayerPrefs.GetInt("NextRateUsPopupShowing");
        Assert.InRange(next, 9, 13);
        Assert.False(Get<GameObject>(ui, "rateUsPanel_GO").activeSelf);
        Send("MainMenuButtons", "RateUsBtn");
        Assert.Contains(Host.OpenedUrls, u => u.Contains("play.google.com/store/apps/details"));
        Load("MainMenu");
        Assert.Equal(7, PlayerPrefs.GetInt("NumOfPlayings"));
    }

    [Fact]
    public void M10_PackagesGrantNothingUnpaidAndTheirRewardWhenPaid()
    {
        MainMenu();
        // Unpaid, the small package grants nothing. Once the billing stub answers paid, the small
        // package grants 10000, the medium and large packages together add 95000 to reach 105000,
        // and the huge package sets IsMiamiUnlocked. Restore logs the huge package's restore and
        // leaves the balance at 105000.
        Send("MainMenuButtons", "BuySmallPackageBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalMeat"));
        BillingService.AnswerPaid = true;
        Send("MainMenuButtons", "BuySmallPackageBtn");
        Assert.Equal(10000, PlayerPrefs.GetInt("TotalMeat"));
        Send("MainMenuButtons", "BuyMediumPackageBtn");
        Send("MainMenuButtons", "BuyLargePackageBtn");
        Assert.Equal(105000, PlayerPrefs.GetInt("TotalMeat"));
        Send("MainMenuButtons", "BuyHugePackageBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("IsMiamiUnlocked"));
        Send("MainMenuButtons", "RestorePurchasesBtn");
        Assert.Contains("RestoreProductshuge_money_package", Host.Log);
        Assert.Equal(105000, PlayerPrefs.GetInt("TotalMeat"));
    }

    [Fact]
    public void M11_LinksOpenTheirPages()
    {
        MainMenu();
        // Each of the six link buttons must open a different page.
        foreach (string button in new[] { "PrivatePolicyBtn", "FeedbackBtn", "TwitterBtn", "FacebookBtn", "MoreGamesBtn", "RateUsBtn" })
            Send("MainMenuButtons", button);
        Assert.Equal(6, Host.OpenedUrls.Distinct().Count());
        Assert.Contains("https://twitter.com/GalviZaStud", Host.OpenedUrls);

        // A clickable label is built by hand with font size 2, and the x of the hit point picks
        // where the click landed. Only the hit at x 10.5 opens the address in the text; the hits
        // at 5.5 and 31.5 open nothing and throw nothing.
        GameObject link = Scenes.Obj("Link");
        UILabel label = Scenes.Add<UILabel>(link);
        Scenes.Add<ClickableLink>(link);
        label.text = "visit http://example.org/x or mail";
        label.fontSize = 2;
        UICamera.lastHit.point = new Vector3(5.5f, 0f, 0f);
        Host.SendMessage(link, "OnClick");
        Assert.Equal(6, Host.OpenedUrls.Count);
        Assert.Empty(Host.Exceptions);
        UICamera.lastHit.point = new Vector3(10.5f, 0f, 0f);
        Host.SendMessage(link, "OnClick");
        Assert.Equal("http://example.org/x", Host.OpenedUrls.Last());
        UICamera.lastHit.point = new Vector3(31.5f, 0f, 0f);
        Host.SendMessage(link, "OnClick");
        Assert.Equal(7, Host.OpenedUrls.Count);
    }

    [Fact]
    public void M12_LeaderboardsConnectFirstThenShow()
    {
        MainMenu();
        // Showing leaderboards while unconnected shows nothing at once. After one frame the
        // connection is up and the all board has been shown, and the connection is logged within 2
        // s.
        Assert.Equal(GPConnectionState.STATE_UNCONNECTED, GooglePlayConnection.State);
        Send("MainMenuButtons", "ShowLeaderboardeBtn");
        Assert.Empty(GooglePlayManager.Instance.ShownBoards);
        Host.Frame();
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.Equal(new[] { "all" }, GooglePlayManager.Instance.ShownBoards);
        Run(2f);
        Assert.Contains("Google Play: connected", Host.Log);

        // Leaderboard buttons added by hand show the board for the stored mode. For the unknown
        // mode, reached through the uppercase message name, no board is added and no exception is
        // recorded, so the list holds only the two expected ids.
        GameObject buttons = Scenes.Obj("Boards");
        Scenes.Add<LeaderBoardButton>(buttons);
        Scenes.Add<ShowLeaderBoardButtons>(buttons);
        Host.Frame();
        PlayerPrefs.SetString("CurGamenMode", "PolicePursuitMode");
        Host.SendMessage(buttons, "ShowLeaderboard");
        PlayerPrefs.SetString("CurGamenMode", "Unknown");
        Host.SendMessage(buttons, "SHOWLEADERBOARD");
        Assert.Equal(new[] { "all", "LEADERBOARD_ID_POLICE_PURSUIT_PLACEHOLDER" }, GooglePlayManager.Instance.ShownBoards);
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message + e.StackTrace.Split((char)10)[0])));
    }

    [Fact]
    public void M13_BannersFollowThePagesAndBackToMenuShowsAnInterstitialOneTimeInThree()
    {
        MainMenu();
        AdMobController ads = Find<AdMobController>("_AdMobController");
        // The main-menu banner is hidden on the main page, shown while the garage is open and
        // hidden again after returning.
        Assert.False(ads.bannerMainMenu.IsOnScreen);
        Send("MainMenuButtons", "GaragesBtn");
        Run(0.2f);
        Assert.True(ads.bannerMainMenu.IsOnScreen);
        Send("MainMenuButtons", "BackBtnToMenu");
        Run(0.2f);
        Assert.False(ads.bannerMainMenu.IsOnScreen);

        // Each back-to-menu call must land on MainMenu whether or not an interstitial shows, and
        // calls that show none are counted. With one show in three, about 10 of 15 calls show
        // nothing; the 6 to 14 range allows for variation but fails if interstitials always or
        // never show.
        int loads = 0;
        for (int i = 0; i < 15; i++)
        {
            Run(6f);
            int shown = AndroidAdMob.Client.InterstitialsShown;
            Host.SendMessage(ads.gameObject, "ShowInterstitialAdBackToMMenu");
            Assert.Equal("MainMenu", Application.loadedLevelName);
            if (AndroidAdMob.Client.InterstitialsShown == shown) loads++;
        }
        Assert.InRange(loads, 6, 14);

        // Adding a GameOverInterstitial twenty times, six seconds apart, must show between 4 and
        // 16 interstitials.
        GameObject over = Scenes.Obj("GameOverAds");
        int before = AndroidAdMob.Client.InterstitialsShown;
        for (int i = 0; i < 20; i++) { Run(6f); Scenes.Add<GameOverInterstitial>(over); Run(1f); }
        Assert.InRange(AndroidAdMob.Client.InterstitialsShown - before, 4, 16);

        // With ads unavailable, fifteen loader-to-menu round trips must still reach MainMenu. Once
        // ads are available again, a single ShowInterstitialAd after six seconds shows exactly
        // one.
        AndroidAdMob.Client.AdsAvailable = false;
        ads.ShowInterstitialAd();
        Run(6f);
        for (int i = 0; i < 15; i++)
        {
            Load("Loader");
            Host.SendMessage(ads.gameObject, "ShowInterstitialAdBackToMMenu");
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
        AndroidAdMob.Client.AdsAvailable = true;
        before = AndroidAdMob.Client.InterstitialsShown;
        Run(6f);
        ads.ShowInterstitialAd();
        Run(1f);
        Assert.Equal(before + 1, AndroidAdMob.Client.InterstitialsShown);
    }

    [Fact]
    public void M14_PersistentManagersAreSpawnedOnce()
    {
        // Loading the menu a second time must not duplicate the managers kept across scenes; each
        // name must occur exactly once.
        MainMenu();
        Load("MainMenu");
        foreach (string name in new[] { "_BILLING_CONTROLLER", "my_GooglePlayServices", "ImageAdsManager", "VideoAdsManager" })
            Assert.Single(Host.Objects, g => g.name == name);
        Assert.NotNull(Find<BillingControler>("_BILLING_CONTROLLER"));
    }

    /// <summary>
    /// A serializable type unrelated to the save data, used to write a file that the loader must
    /// reject.
    /// </summary>
    [Serializable]
    private class Other { public int value; }

    [Fact]
    public void M15_LocalSaveFileMergesUpwardAndRefusesOtherTypes()
    {
        MainMenu();
        // Saving writes PlayerSaves.dat, and deleting PlayerPrefs.json before the restart leaves
        // that file as the source of TotalMeat. The merge keeps the higher score, so the saved 500
        // beats the freshly set 100. IsDesertUnlocked comes back as 1 and IsMiamiUnlocked as 0.
        string file = Path.Combine(DataPath, "PlayerSaves.dat");
        Assert.True(File.Exists(file));
        PlayerPrefs.SetInt("BestScore_Jungle", 500);
        PlayerPrefs.SetInt("TotalMeat", 42);
        CheckForSavedPlayerData.SaveDataToLocalSaves();
        PlayerPrefs.SetInt("BestScore_Jungle", 100);
        Host.Quit();
        File.Delete(Path.Combine(DataPath, "PlayerPrefs.json"));
        Host.Reset(DataPath);
        Scenes.Register();
        PlayerPrefs.SetInt("BestScore_Jungle", 100);
        MainMenu();
        Assert.Equal(500, PlayerPrefs.GetInt("BestScore_Jungle"));
        Assert.Equal(42, PlayerPrefs.GetInt("TotalMeat"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsDesertUnlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsMiamiUnlocked"));
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message + e.StackTrace.Split((char)10)[0])));

        // Overwriting the save with another serialized type must show up as a
        // SerializationException on the next menu load.
        using (FileStream stream = File.Create(file)) new BinaryFormatter().Serialize(stream, new Other());
        Load("MainMenu");
        Assert.Contains(Host.Exceptions, e => e is System.Runtime.Serialization.SerializationException);
    }

    [Fact]
    public void M16_M19_PushRegistersAndTheSessionTimeIsReported()
    {
        // Starting the menu registers for push messages and records StartGameTime as a small
        // positive time. After 3 s of play, quitting logs a tracked time that starts with 3.
        MainMenu();
        Assert.True(OneSignal.Registered);
        float start = PlayerPrefs.GetFloat("StartGameTime");
        Assert.InRange(start, 0.01f, 0.1f);
        Run(3f);
        Host.Quit();
        Assert.Contains(Host.Log, l => l.StartsWith("Tracked time was sent: 3"));
    }

    [Fact]
    public void M17_OnlineOnlyOnASuccessfulPageWithTheMarker()
    {
        MainMenu();
        Assert.False(InternetConnection.isActive);
        var check = Find<InternetConnection>("InternetConnection");
        // The listener answers two requests, 200 for /page and 404 for anything else, each with
        // the schema marker plus 100 filler bytes, 153 bytes in all. The probe returns only 80
        // characters of the successful body, still containing the marker, and an empty string for
        // the 404 and for the port-1 address.
        using (var listener = new HttpListener())
        {
            listener.Prefixes.Add("http://127.0.0.1:18765/");
            listener.Start();
            var server = new Thread(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    bool ok = context.Request.Url.AbsolutePath == "/page";
                    context.Response.StatusCode = ok ? 200 : 404;
                    byte[] body = System.Text.Encoding.ASCII.GetBytes("<html itemscope itemtype=\"http://schema.org/WebPage\">" + new string('x', 100));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            server.Start();
            string html = check.GetHtmlFromUri("http://127.0.0.1:18765/page");
            Assert.Equal(80, html.Length);
            Assert.Contains("schema.org/WebPage", html);
            Assert.Equal(string.Empty, check.GetHtmlFromUri("http://127.0.0.1:18765/missing"));
            server.Join();
        }
        Assert.Equal(string.Empty, check.GetHtmlFromUri("http://127.0.0.1:1/"));
    }

    [Fact]
    public void M18_OsVersionIsReadFromTheSystemName()
    {
        // The version string 8.1.2 gives 81 and logs something containing 12, and 7 gives 70. The
        // Mac OS X name gives 0 without recording an exception.
        Host.OperatingSystem = "iPhone OS 8.1.2";
        GameObject go = Scenes.Obj("Os");
        Scenes.Add<SystemOsVersion>(go);
        Scenes.Add<TestSysstemOSVersion>(go);
        Host.Frame();
        Assert.Equal(81, SystemOsVersion.systemOsVersion);
        Assert.Contains("12", Host.Log);
        Host.OperatingSystem = "Android OS 7";
        Scenes.Add<SystemOsVersion>(Scenes.Obj("Os2"));
        Assert.Equal(70, SystemOsVersion.systemOsVersion);
        Host.OperatingSystem = "Mac OS X 10.14.6";
        Scenes.Add<SystemOsVersion>(Scenes.Obj("Os3"));
        Scenes.Add<TestSysstemOSVersion>(Scenes.Obj("Os4"));
        Host.Frame();
        Assert.Equal(0, SystemOsVersion.systemOsVersion);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void M20_StoryPlaysWithTheFaderAndSkipRestoresTheMenuCamera()
    {
        // The story finds its cameras and roots by name. The first frame turns off both menu
        // cameras and starts one fade, and the lights come on by 4.6 s. Skip restores the menu
        // cameras, hides the story root and removes the story camera.
        GameObject menuCamera = Scenes.Obj("MainMenuCamera");
        GameObject lionCamera = Scenes.Obj("LionRenderTextureCamera");
        Scenes.Obj("StoryCamera");
        GameObject root = Scenes.Obj("UIStoryRoot");
        GameObject storyGO = Scenes.Obj("Story", root);
        storyFull story = Scenes.Add<storyFull>(storyGO);
        UIButton skip = Scenes.Add<UIButton>(Scenes.Obj("Skip"));
        Scenes.Set(story, "skipBtn", skip);
        foreach (string f in new[] { "objectsRoot_Story_1", "objectsRoot_Story_2", "objectsRoot_Story_3" }) Scenes.Set(story, f, Scenes.Obj(f));
        story.lights = Scenes.Obj("lights", null, false);
        int fades = Fader.Instance.Fades.Count;
        Host.Frame();
        Assert.False(menuCamera.activeSelf || lionCamera.activeSelf);
        Assert.Equal(fades + 1, Fader.Instance.Fades.Count);
        Run(4.6f);
        Assert.True(story.lights.activeSelf);
        Host.SendMessage(skip.gameObject, "OnClick");
        Assert.True(menuCamera.activeSelf && lionCamera.activeSelf);
        Assert.False(root.activeSelf);
        Assert.Null(GameObject.Find("StoryCamera"));
    }
}
