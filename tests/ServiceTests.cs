/*
 * Integration tests that boot the whole app through AppHost and drive it with simulated time,
 * focus, key input and signals. They check ads, cross promotion, the rater, analytics, remote
 * config, audio, settings, the back key, install source, notifications, save migration,
 * localization and the level spin. Helpers attach a recording analytics service, mark levels
 * complete in packs of four, collect the full-screen ads that AdShownSignal reports, and dispatch
 * TryShowAdSignal then report and close whichever window opened. Each test boots first and
 * attaches its listeners after that. Calling Boot(freshSave: false) restarts on the saved
 * PlayerPrefs to check what was kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRex.Ads;
using PrineRex.Analytics;
using PrineRex.Audio;
using PrineRex.Back;
using PrineRex.Config;
using PrineRex.CrossPromo;
using PrineRex.Gameplay;
using PrineRex.Home;
using PrineRex.LayoutContainer;
using PrineRex.LevelPacks;
using PrineRex.NoAds;
using PrineRex.Plugins;
using PrineRex.Rater;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using Object = UnityEngine.Object;
using Tuple = PrineRex.Utils.Structures.Tuple<int, int>;

public class ServiceTests
{
    /// <summary>
    /// Keeps every event in the order it was logged and only the latest value of each user
    /// property. Last returns the newest event with the given name, or null when none was logged,
    /// which the tests use to check that an event fired.
    /// </summary>
    class Recorder : IAnalyticsService
    {
        public readonly List<AnalyticsEvent> events = new List<AnalyticsEvent>();
        public readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        public void LogEvent(AnalyticsEvent e) => events.Add(e);
        public void SetUserProperty(string name, string value) => properties[name] = value;
        public string ServiceID => "test";
        public AnalyticsEvent Last(string name) => events.LastOrDefault(e => e.eventName == name);
    }

    static Recorder Record()
    {
        // The recorder joins the AnalyticsModel behind IAnalyticsService, so from then on it gets
        // the same events as the other services; call this after Boot.
        var recorder = new Recorder();
        ((AnalyticsModel)AppHost.Get<IAnalyticsService>()).AddService(recorder);
        return recorder;
    }

    /// <summary>
    /// Level i goes to pack i / 4, slot i % 4. For example, Complete(7) marks pack 0 slots 0 to 3
    /// and pack 1 slots 0 to 2, so a later Complete(8) adds only pack 1 slot 3.
    /// </summary>
    static void Complete(int count)
    {
        var levelPacks = AppHost.Get<LevelPacksModel>();
        for (int i = 0; i < count; i++)
            levelPacks.SetLevelCompleted(i / 4, i % 4, 3);
    }

    static List<AdPlacement> AdsShown()
    {
        var shown = new List<AdPlacement>();
        // Banner ads are left out, so only full-screen placements are counted.
        AppHost.Get<AdShownSignal>().AddListener(data => { if (data.placement != AdPlacement.Banner) shown.Add(data.placement); });
        return shown;
    }

    // Dispatches the signal, then tells which window it opened, if any, and closes it.
    static string TryAd(AdPlacement placement)
    {
        AppHost.Get<TryShowAdSignal>().Dispatch(placement);
        Simulation.Advance(1f);
        // The async loader window is ignored, so only a window opened by the dispatch is reported.
        Window window = Object.FindObjectsOfType<Window>().FirstOrDefault(w => !(w is PrineRex.AsyncLoader.AsyncLoaderWindow));
        if (window == null)
            return null;
        // The window is hidden and time is advanced so that the next TryAd starts with no window
        // open.
        AppHost.Get<WindowModel>().Hide(window);
        Simulation.Advance(1f);
        return window.GetType().Name;
    }

    // Boots with enough levels completed and played, and time gone by, for every ad and offer to be allowed.
    static List<AdPlacement> BootPastTheFirstAdsLevelsAndTime()
    {
        AppHost.Boot();
        var shown = AdsShown();
        Complete(8);
        AppHost.Load(0, 1);
        AppHost.Load(0, 2);
        Simulation.Advance(90f, 0.5f);
        return shown;
    }

    [Fact]
    public void AfterALevelCrossPromoThenRaterThenAnInterstitialAreTried()
    {
        // Each Level try shows one thing in turn: first the cross-promo window, then the rater
        // window. Only the third try reaches an interstitial, so nothing counts as shown before
        // it.
        var shown = BootPastTheFirstAdsLevelsAndTime();

        Assert.Equal("CrossPromoWindow", TryAd(AdPlacement.Level));
        Assert.Equal("RaterWindow", TryAd(AdPlacement.Level));
        Assert.Empty(shown);
        TryAd(AdPlacement.Level);
        Assert.Equal(new[] { AdPlacement.Level }, shown);
    }

    [Fact]
    public void LevelInterstitialWaitsForFirstLevelsTimeAndPacingAndNeverShowsWithNoAdsOrOnAnUnclaimedPackEnd()
    {
        AppHost.Boot();
        var shown = AdsShown();
        // Right after boot, and again after two levels, no interstitial shows: the level count is
        // met but the startup time is not.
        TryAd(AdPlacement.Level);
        AppHost.Load(0, 1);
        AppHost.Load(0, 2);
        TryAd(AdPlacement.Level);
        Assert.Empty(shown);

        // Once 90 seconds have passed, which matches the timeBeforeFirstAd asserted in the config
        // test, the first interstitial shows.
        Simulation.Advance(90f, 0.5f);
        TryAd(AdPlacement.Level);
        Assert.Single(shown);

        // Two more levels without the pacing time gives no ad. After 45 seconds, loading level 4
        // of pack 0 still gives none until pack 0's reward is claimed.
        AppHost.Load(0, 3);
        AppHost.Load(0, 1);
        TryAd(AdPlacement.Level);
        Assert.Single(shown);
        Simulation.Advance(45f, 0.5f);
        AppHost.Load(0, 2);
        AppHost.Load(0, 4);
        TryAd(AdPlacement.Level);
        Assert.Single(shown);
        AppHost.Get<LevelPacksModel>().SetRewardClaimed(0);
        TryAd(AdPlacement.Level);
        Assert.Equal(2, shown.Count);

        // After no-ads is bought, the same time and level conditions give no interstitial.
        AppHost.Get<NoAdsModel>().SetNoAds();
        Simulation.Advance(45f, 0.5f);
        AppHost.Load(0, 1);
        AppHost.Load(0, 2);
        TryAd(AdPlacement.Level);
        Assert.Equal(2, shown.Count);
    }

    [Fact]
    public void RegainingFocusTriesTheCrossPromoThenAnInterstitial()
    {
        var shown = BootPastTheFirstAdsLevelsAndTime();

        // Each loss and regain of focus tries a Focus placement. The first time opens the
        // cross-promo window instead of an ad, the second time shows a Focus interstitial, and the
        // rater never opens on focus.
        Simulation.SetFocus(false);
        Simulation.SetFocus(true);
        Simulation.Advance(1f);
        var window = Object.FindObjectOfType<CrossPromoWindow>();
        Assert.NotNull(window);
        Assert.Empty(shown);
        AppHost.Get<WindowModel>().Hide(window);

        Simulation.SetFocus(false);
        Simulation.SetFocus(true);
        Simulation.Advance(1f);
        Assert.Equal(new[] { AdPlacement.Focus }, shown);
        Assert.Null(Object.FindObjectOfType<RaterWindow>());
    }

    [Fact]
    public void LoadingALevelShowsTheBannerWhereAllowedAndTheLayoutMakesRoomForIt()
    {
        AppHost.Boot();
        // The layout gets the canvas and a banner height of 50 through private fields set inside
        // the Make callback.
        var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
        var layout = AppHost.Make<LayoutContainerView>(v =>
        {
            v.gameObject.AddComponent<RectTransform>();
            AppHost.Set(v, "mainCanvasRectTransform", canvas);
            AppHost.Set(v, "dpBannerHeight", 50f);
        });
        // This first load comes before the 90 seconds have passed, so no banner shows and the
        // layout stays full screen.
        AppHost.Load(0, 1);
        Assert.False(AppHost.Get<IAdsModel>().IsBannerShown);
        Assert.True(layout.IsFullScreen);

        Simulation.Advance(90f, 0.5f);
        AppHost.Load(0, 2);
        Assert.True(AppHost.Get<IAdsModel>().IsBannerShown);
        Assert.False(layout.IsFullScreen);
        // The banner height is in density-independent units: 50 becomes 50 * dpi / 160 pixels, so
        // at 320 dpi the layout's top offset is -100.
        Assert.Equal(-50f * Screen.dpi / 160f, layout.GetComponent<RectTransform>().offsetMax.y, 3);

        // After no-ads is bought, the next load hides the banner and the top offset goes back to
        // 0.
        AppHost.Get<NoAdsModel>().SetNoAds();
        AppHost.Load(0, 3);
        Assert.False(AppHost.Get<IAdsModel>().IsBannerShown);
        Assert.True(layout.IsFullScreen);
        Assert.Equal(0f, layout.GetComponent<RectTransform>().offsetMax.y, 3);
    }

    [Fact]
    public void MusicIsMutedWhileAnAdPlaysAndRestoredAfter()
    {
        AppHost.Boot();
        var audio = AppHost.Get<AudioSettingsModel>();
        Assert.Equal("SnapshotSfxAndMusic", AudioMixerSnapshot.Current.name);

        // A Currency ad switches the mixer to the sfx-only snapshot at once without changing the
        // music setting, and a second later music is back.
        AppHost.Get<TryShowAdSignal>().Dispatch(AdPlacement.Currency);
        Assert.Equal("SnapshotSfxOnly", AudioMixerSnapshot.Current.name);
        Assert.True(audio.MusicEnabled);
        Simulation.Advance(1f);
        Assert.Equal("SnapshotSfxAndMusic", AudioMixerSnapshot.Current.name);
    }

    [Fact]
    public void EventsReachEveryServiceButThoseExcludedAndUnityEventsCarryTheKeptUserProperties()
    {
        AppHost.Boot();
        var recorder = Record();
        var settingsButton = AppHost.Make<SettingsButton>();

        string log = AppHost.Capture(() =>
        {
            AppHost.Get<PrineRex.Tab.ShowTabSignal>().Dispatch(PrineRex.Tab.TabType.LevelPacks);
            Simulation.Advance(1f);
            AppHost.Click(settingsButton);
        });
        // TabChange reaches the recorder and the Firebase log but not the Unity one, while
        // SettingsWindowShow reaches both, so each service can exclude particular events.
        Assert.Equal("LevelPacks", recorder.Last("TabChange").parameters["to"]);
        Assert.Contains("[FirebaseAnalytics] TabChange {from=Gameplay, to=LevelPacks}", log);
        Assert.DoesNotContain("[UnityAnalytics] TabChange", log);
        Assert.NotNull(recorder.Last("SettingsWindowShow"));
        Assert.Contains("[FirebaseAnalytics] SettingsWindowShow {tab=LevelPacks}", log);
        Assert.Contains("[UnityAnalytics] SettingsWindowShow {tab=LevelPacks}", log);

        AppHost.Load(0, 1);
        // A win, a currency ad, the spin window, a pack unlock, a skin unlock and a purchase must
        // each log their events; the purchase logs both an init and a fail.
        PrineRex.Api.TApi.GameplayWon(3, 3, 0f);
        AppHost.Get<TryShowAdSignal>().Dispatch(AdPlacement.Currency);
        AppHost.Get<PrineRex.Spin.ShowSpinWindowSignal>().Dispatch(true);
        AppHost.Get<LevelPackUnlockedSignal>().Dispatch(1);
        AppHost.Get<PrineRex.Skins.SkinUnlockedSignal>().Dispatch(0, "skin2");
        AppHost.Get<PrineRex.IAP.IAPModel>().PurchaseProduct("com.example.tilepuzzle.coins250");
        Simulation.Advance(1f);
        Assert.All(new[] { "GameStart", "GameEnd", "AdShow", "RewardedAdShow", "AdComplete", "RewardedAdComplete", "SpinWindowShow",
            "LevelPackUnlocked", "SkinUnlocked", "PurchaseInit", "PurchaseFail" }, name => Assert.NotNull(recorder.Last(name)));

        // After ten seconds the install source falls back to "other" and is set as UA_Source. On
        // the next boot the Unity AppStart event carries it and the Firebase one does not.
        Simulation.Advance(10f);
        Assert.Equal("other", recorder.properties["UA_Source"]);
        log = AppHost.Capture(() => AppHost.Boot(freshSave: false));
        Assert.Contains("[UnityAnalytics] AppStart {firebaseDependencies=True, UA_Source=other}", log);
        Assert.Contains("[FirebaseAnalytics] AppStart {firebaseDependencies=True}", log);
    }

    [Fact]
    public void ARemoteConfigTakesItsRemoteJsonABrokenOneKeepsItsAssetAndAPassEndsWithConfigChanged()
    {
        AppHost.Boot();
        var ads = AppHost.Get<AdsConfig>();
        var appodeal = AppHost.Get<AppodealConfig>();
        // Before any fetch the asset value of 2 applies.
        Assert.Equal(2, ads.levelsBetweenAds);
        // An ads change adds 1 on the test thread or 10 on any other thread, and an AppodealConfig
        // change adds 100. `passes` takes `changed` at each ConfigChangedSignal, so both being 1
        // means exactly one ads change, on the test thread, followed by one signal.
        int changed = 0, passes = 0, thread = Environment.CurrentManagedThreadId;
        ads.OnChanged += config => changed += Environment.CurrentManagedThreadId == thread ? 1 : 10;
        appodeal.OnChanged += config => changed += 100;
        AppHost.Get<ConfigChangedSignal>().AddListener(() => passes += changed);

        // The CrossPromoConfig text is missing its closing brace, so it logs a warning and keeps
        // its asset value of 5, while the well-formed RaterConfig text is applied.
        Firebase.RemoteConfig.FirebaseRemoteConfig.ServerValues["AdsConfig"] = "{\"levelsBetweenAds\":5}";
        Firebase.RemoteConfig.FirebaseRemoteConfig.ServerValues["AppodealConfig"] = "{\"disabledNetworks\":[\"x\"]}";
        Firebase.RemoteConfig.FirebaseRemoteConfig.ServerValues["CrossPromoConfig"] = "{\"minLevelsCompleted\": 2";
        Firebase.RemoteConfig.FirebaseRemoteConfig.ServerValues["RaterConfig"] = "{\"minLevelsCompleted\": 2}";
        string log = AppHost.Capture(() => Simulation.Advance(12f));
        // The server values are cleared so that later tests don't fetch them.
        Firebase.RemoteConfig.FirebaseRemoteConfig.ServerValues.Clear();
        Assert.Contains("Warning: ", log);
        Assert.Equal(5, AppHost.Get<PrineRex.CrossPromo.CrossPromoConfig>().minLevelsCompleted);
        Assert.Equal(2, AppHost.Get<PrineRex.Rater.RaterConfig>().minLevelsCompleted);
        Assert.Equal(5, ads.levelsBetweenAds);
        // Fields absent from the remote JSON keep their asset values, so timeBeforeFirstAd stays
        // 90.
        Assert.Equal(90f, ads.timeBeforeFirstAd);
        Assert.Empty(appodeal.DisabledNetworks);
        Assert.Equal(1, changed);
        Assert.Equal(1, passes);
    }

    [Fact]
    public void SettingsButtonOpensTheWindowWhoseTogglesSwitchSaveAndSetTheMixer()
    {
        AppHost.Boot();
        AppHost.Click(AppHost.Make<SettingsButton>());
        var window = Object.FindObjectOfType<PrineRex.Settings.SettingsWindow>();
        Assert.NotNull(window);
        var audio = AppHost.Get<AudioSettingsModel>();

        // Each toggle flips one setting and the mixer snapshot follows both. Music off gives
        // SfxOnly, then sfx off gives Muted, then music on again gives MusicOnly.
        AppHost.Click(window.GetComponentInChildren<PrineRex.Settings.MusicToggle>());
        Assert.False(audio.MusicEnabled);
        Assert.Equal("SnapshotSfxOnly", AudioMixerSnapshot.Current.name);
        AppHost.Click(window.GetComponentInChildren<PrineRex.Settings.SfxToggle>());
        Assert.Equal("SnapshotMuted", AudioMixerSnapshot.Current.name);
        AppHost.Click(window.GetComponentInChildren<PrineRex.Settings.MusicToggle>());
        Assert.Equal("SnapshotMusicOnly", AudioMixerSnapshot.Current.name);

        // Rebooting on the saved prefs restores music on, sfx off and the matching snapshot.
        AppHost.Boot(freshSave: false);
        audio = AppHost.Get<AudioSettingsModel>();
        Assert.True(audio.MusicEnabled);
        Assert.False(audio.SfxEnabled);
        Assert.Equal("SnapshotMusicOnly", AudioMixerSnapshot.Current.name);
    }

    [Fact]
    public void ButtonClicksPlayTheirSoundFromThePooledAudioSources()
    {
        AppHost.Boot();
        var button = AppHost.Make<SettingsButton>();
        var factory = AppHost.Get<AudioSourceFactory>();
        // Single also checks that exactly one pooled source is playing the ButtonClick clip.
        AudioSource Click()
        {
            button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            return factory.GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying && s.clip.name == "ButtonClick");
        }
        AudioSource first = Click();
        Assert.Equal("SfxGroup", first.outputAudioMixerGroup.name);
        Assert.Equal(0.8f, first.volume);
        // Once the clip ends the source is deactivated, and the next click reuses that same source
        // object.
        Simulation.Advance(1f);
        Assert.False(first.gameObject.activeSelf);
        Assert.Same(first, Click());
    }

    [Fact]
    public void BackKeyClicksTheFrontmostEnabledHandlerClosesTheWindowAndTheQuitWindowQuits()
    {
        AppHost.Boot();
        // Each button gets a CanvasRenderer and a BackHandler. The quit button's handler, added
        // after the settings one, is expected to take Escape first.
        BackHandler Handled(TapButton button)
        {
            button.gameObject.AddComponent<CanvasRenderer>();
            return button.gameObject.AddComponent<BackHandler>();
        }
        AppHost.Make<SettingsButton>(b => Handled(b));
        BackHandler quit = null;
        AppHost.Make<PrineRex.QuitGame.TryQuitGameButon>(b => quit = Handled(b));

        Input.SimulateKeyDown(KeyCode.Escape);
        Simulation.Advance(0.5f);
        var window = Object.FindObjectOfType<PrineRex.QuitGame.QuitGameWindow>();
        Assert.NotNull(window);
        Assert.Null(Object.FindObjectOfType<PrineRex.Settings.SettingsWindow>());
        // The close button logs Application.Quit, and a second Escape closes the quit window.
        string log = AppHost.Capture(() => AppHost.Click(window.GetComponentInChildren<PrineRex.QuitGame.CloseAppButton>()));
        Assert.Contains("Application.Quit", log);
        Input.SimulateKeyDown(KeyCode.Escape);
        Simulation.Advance(1f);
        Assert.Null(Object.FindObjectOfType<PrineRex.QuitGame.QuitGameWindow>());

        // With the quit handler disabled, Escape falls through to the settings button and opens
        // its window.
        quit.enabled = false;
        Input.SimulateKeyDown(KeyCode.Escape);
        Simulation.Advance(0.5f);
        Assert.NotNull(Object.FindObjectOfType<PrineRex.Settings.SettingsWindow>());
    }

    [Fact]
    public void RaterOpensAfterItsLevelsOnceADayFewerThanItsTriesAndRatingOpensTheStoreForGood()
    {
        // Seven completed levels show the cross promo but not the rater. Eight show the rater
        // once, and not again on the same day.
        AppHost.Boot();
        var recorder = Record();
        Complete(7);
        Assert.Equal("CrossPromoWindow", TryAd(AdPlacement.Level));
        Assert.NotEqual("RaterWindow", TryAd(AdPlacement.Level));
        Complete(8);
        Assert.Equal("RaterWindow", TryAd(AdPlacement.Level));
        Assert.NotNull(recorder.Last("RaterWindowShow"));
        Assert.NotEqual("RaterWindow", TryAd(AdPlacement.Level));
        // Each pass sets the last show day to yesterday. The rater opens on the first two passes
        // but not the third, so it opens three times in all.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("Rater.ShowDay", DateTime.Now.DayOfYear - 1);
            Assert.Equal(i < 2, TryAd(AdPlacement.Level) == "RaterWindow");
        }

        // Clearing the try count and show day lets the rater open again for the rating click.
        PlayerPrefs.SetInt("Rater.TryCount", 0);
        PlayerPrefs.SetInt("Rater.ShowDay", 0);
        AppHost.Get<TryShowAdSignal>().Dispatch(AdPlacement.Level);
        Simulation.Advance(1f);
        // Rating opens the store page, closes the window and logs RateClick. After that the rater
        // stays closed even with the show day reset.
        string log = AppHost.Capture(() => AppHost.Click(Object.FindObjectOfType<RaterWindow>().GetComponentInChildren<RateButton>()));
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.tilepuzzle", log);
        Assert.Null(Object.FindObjectOfType<RaterWindow>());
        Assert.NotNull(recorder.Last("RateClick"));
        PlayerPrefs.SetInt("Rater.ShowDay", 0);
        Assert.NotEqual("RaterWindow", TryAd(AdPlacement.Level));
    }

    [Fact]
    public void CrossPromoInterstitialOpensOnceADayAfterItsLevelsAndItsGameOpensOnAClick()
    {
        AppHost.Boot();
        var recorder = Record();
        // Four completed levels are too few for the cross promo, and five are enough.
        Complete(4);
        Assert.Null(TryAd(AdPlacement.Focus));
        Complete(5);
        AppHost.Get<TryShowAdSignal>().Dispatch(AdPlacement.Focus);
        Simulation.Advance(1f);
        var window = Object.FindObjectOfType<CrossPromoWindow>();
        var promo = window.GetComponentInChildren<CrossPromoPlacementView>();
        string game = promo.Data.gameName, other = game == "BlockGarden" ? "WordHarbor" : "BlockGarden";
        // The placement image must show the 9 by 16 sprite.
        Assert.Equal(new Vector2(9, 16), promo.GetComponent<UnityEngine.UI.Image>().sprite.rect.size);

        // The click opens the game's page, whose path ends in its lowercased name, and logs
        // CrossPromoClick with that name.
        string log = AppHost.Capture(() => AppHost.Click(promo));
        Assert.Contains("Application.OpenURL: https://example.com/games/" + game.ToLower(), log);
        Assert.Equal(game, recorder.Last("CrossPromoClick").parameters["gameName"]);
        AppHost.Get<WindowModel>().Hide(window);
        Simulation.Advance(1f);
        // A second try on the same day, and another after a reboot, show nothing. A banner
        // placement then shows the game that wasn't shown.
        Assert.Null(TryAd(AdPlacement.Focus));

        AppHost.Boot(freshSave: false);
        Assert.Null(TryAd(AdPlacement.Focus));
        Assert.Equal(other, Placement(CrossPromoPlacement.Banner).Data.gameName);
    }

    /// <summary>
    /// Builds a placement view and sets its private image field in the Make callback.
    /// </summary>
    static CrossPromoPlacementView Placement(CrossPromoPlacement placement)
    {
        return AppHost.Make<CrossPromoPlacementView>(v =>
        {
            v.placement = placement;
            AppHost.Set(v, "image", v.gameObject.AddComponent<UnityEngine.UI.Image>());
        });
    }

    [Fact]
    public void PlacementButtonsShowAGamePickedByWeightOrTheSameForAllPerTheMode()
    {
        AppHost.Boot();
        // In the default mode, six placements all show the same game.
        var games = Enumerable.Range(0, 6).Select(i => Placement(CrossPromoPlacement.Banner).Data.gameName);
        Assert.Single(games.Distinct());

        // beforeStart edits the loaded config asset before the app starts, so the
        // random-per-placement mode is active. Over 300 picks BlockGarden must appear 170 to 230
        // times.
        AppHost.Boot(beforeStart: () => Resources.Load<CrossPromoConfig>("Configs/CrossPromoConfig").randomMode = CrossPromoRandomMode.RandomPerPlacement);
        var picks = Enumerable.Range(0, 300).Select(i => Placement(CrossPromoPlacement.Banner).Data.gameName).ToList();
        Assert.InRange(picks.Count(g => g == "BlockGarden"), 170, 230);

        // A game clicked in the market placement is left out of the next 20 banner picks, and
        // after a banner click a new banner placement starts inactive.
        var clicked = Placement(CrossPromoPlacement.Market);
        AppHost.Click(clicked);
        Assert.DoesNotContain(clicked.Data.gameName, Enumerable.Range(0, 20).Select(i => Placement(CrossPromoPlacement.Banner).Data.gameName));
        AppHost.Click(Placement(CrossPromoPlacement.Banner));
        Assert.False(Placement(CrossPromoPlacement.Banner).gameObject.activeSelf);
    }

    [Fact]
    public void InstallSourceIsDecidedOnceSavedAndAnnouncedToTheAdsSegmentAndAnalytics()
    {
        // Boots fresh with or without a deferred link, runs act, then checks that the saved source
        // reached the ad segment, the UA_Source property and DeepLinkInit.
        string Decided(Action act, string link = null)
        {
            string log = AppHost.Capture(() =>
            {
                AppHost.Boot(beforeStart: () => Facebook.Unity.FB.Mobile.DeferredAppLinkUrl = link);
                act();
            });
            string source = PlayerPrefs.GetString("InstallSource.InstallSource", "");
            Assert.Contains("[Appodeal] segment filter TrafficSourceName=" + source, log);
            Assert.Contains("[FirebaseAnalytics] user property UA_Source=" + source, log);
            Assert.Contains("[FirebaseAnalytics] DeepLinkInit {installOrigin=" + source + "}", log);
            // Split gives one more part than there are matches, so a length of 2 means the click
            // was logged exactly once.
            Assert.Equal(link == null ? 1 : 2, log.Split("[FirebaseAnalytics] DeepLinkCLick {origin=ad42}").Length);
            return source;
        }
        // A deferred link decides facebookads, an organic referrer callback decides organic, and
        // nothing within ten seconds decides other.
        Assert.Equal("facebookads", Decided(() => Simulation.Advance(10f), "https://example.com/open?origin=ad42"));
        Assert.Equal("organic", Decided(() => Object.FindObjectOfType<TAInstallReferrer>()
            .OnInstallReferrerCallback("utm_source=google-play&utm_medium=organic")));
        Assert.Equal("other", Decided(() => Simulation.Advance(10f)));

        // A later boot with a link keeps the saved "other" and logs no deep-link event, but still
        // sets the ad segment.
        string again = AppHost.Capture(() =>
        {
            AppHost.Boot(freshSave: false, () => Facebook.Unity.FB.Mobile.DeferredAppLinkUrl = "https://example.com/open?origin=ad42");
            Simulation.Advance(10f);
        });
        Assert.Equal("other", PlayerPrefs.GetString("InstallSource.InstallSource", ""));
        Assert.Contains("[Appodeal] segment filter TrafficSourceName=other", again);
        Assert.DoesNotContain("DeepLink", again);
    }

    [Fact]
    public void ANotificationClickReachesItsSignalAndAnalytics()
    {
        AppHost.Boot();
        var recorder = Record();
        var clicks = new List<int>();
        AppHost.Get<PrineRex.LocalNotifications.NotificationClickedSignal>().AddListener(data => clicks.Add(data.id));

        // A simulated click with id 7 reaches NotificationClickedSignal and logs NotificationClick
        // with the id as text.
        UTNotifications.Manager.Instance.SimulateClick(7);
        Assert.Equal(new[] { 7 }, clicks);
        Assert.Equal("7", recorder.Last("NotificationClick").parameters["id"]);
    }

    [Fact]
    public void MigrateOldSaveTurnsTheOldEconomySaveIntoSkinsCurrencyAndPacksAndDeletesIt()
    {
        // The old saves and the migrator are added before start, so migration runs during this
        // boot.
        AppHost.Boot(beforeStart: () =>
        {
            PlayerPrefs.SetString("Economy.Save", "{\"hints\":4,\"skinItems\":[\"com.old.skin6\",\"com.old.skin7\"],\"activeSkin\":\"com.old.skin7\"}");
            PlayerPrefs.SetString("LevelPacks.Save", "{\"packs\":[{\"levels\":[{\"completed\":true}]},{\"levels\":[{\"completed\":true}]},{}]}");
            new GameObject("MigrateOldSave").AddComponent<PrineRex.SaveCompatibility.MigrateOldSave>();
        });

        var skins = AppHost.Get<PrineRex.Skins.SkinsModel>();
        var listed = AppHost.Get<PrineRex.Skins.SkinsConfig>().SkinCategories[0].SkinItems.Select(item => item.id).ToList();
        // Both old skins must be unlocked and listed under their short ids, and the old active
        // skin must stay active.
        Assert.All(new[] { "skin6", "skin7" }, id => Assert.True(skins.IsSkinUnlocked(id) && listed.Contains(id)));
        Assert.Equal("skin7", skins.GetActiveSkin(0));
        Assert.Equal(600, AppHost.Get<PrineRex.Economy.EconomyModel>().CurrencyAmount);
        Assert.True(AppHost.Get<LevelPacksModel>().IsPackUnlocked(1));
        Assert.False(AppHost.Get<LevelPacksModel>().IsPackUnlocked(2));
        Assert.False(PlayerPrefs.HasKey("Economy.Save"));
    }

    [Fact]
    public void LocalizationIsReadFromTheTable()
    {
        // A known key gives its table text.
        AppHost.Boot();
        Assert.Equal("Themes", PrineRex.Api.TApi.GetLocalization("skins_category_themes"));
        // An unknown key comes back unchanged.
        Assert.Equal("no_such_key", PrineRex.Api.TApi.GetLocalization("no_such_key"));
        var text = new GameObject("Text").AddComponent<UnityEngine.UI.Text>();
        var tutorial = AppHost.Make<GameplayTutorialText>(t =>
        {
            AppHost.Set(t, "text", text);
            AppHost.Set(t, "localizationKey", "tutorial_conflict");
        });
        tutorial.Show();
        Assert.Equal("Colors can't mix! Turn the tiles so each color has its own path.", text.text);
    }

    [Fact]
    public void TheLevelSpinIsNotOfferedDuringTheFirstLevels()
    {
        // Wins 20 times and counts how many result windows hold a level spin button, closing each
        // window before the next win.
        int Offered()
        {
            int offered = 0;
            for (int i = 0; i < 20; i++)
            {
                PrineRex.Api.TApi.GameplayWon(3, 3, 0f);
                Simulation.Advance(1f);
                var window = Object.FindObjectOfType<PrineRex.Result.ResultWindow>();
                offered += window.GetComponentInChildren<PrineRex.Result.LevelSpinButton>() != null ? 1 : 0;
                AppHost.Get<WindowModel>().Hide(window);
                Simulation.Advance(1f);
            }
            return offered;
        }
        // Right after boot, none of 20 wins offers the spin. After a level load, some but not all
        // of them do.
        AppHost.Boot();
        Assert.Equal(0, Offered());
        AppHost.Load(0, 1);
        Assert.InRange(Offered(), 1, 19);
    }
}
