/*
 * Drives level progression through a booted app: loading, restarting and continuing levels, result
 * pay-outs, the in-level stars, level number and hint views, tabs, the back-to-game prompt, the
 * pack screens, pack unlocks and pack rewards. Views that the tests need are built with
 * AppHost.Make, and their private fields are filled with AppHost.Set before they start. BootAt
 * writes progress on a fresh save and then boots again on that save, so each test starts from the
 * progress it needs. State is read back from the models, TApi.currentLevel, the shown windows and
 * private view fields.
 */
using System.Linq;
using System.Reflection;
using PrineRex.Api;
using PrineRex.AsyncLoader;
using PrineRex.BackToGame;
using PrineRex.Economy;
using PrineRex.Gameplay;
using PrineRex.Gameplay.UI;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Marketplace;
using PrineRex.Result;
using PrineRex.Tab;
using PrineRex.Utils.Structures;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressionTests
{
    static Tuple<int, int> L(int pack, int level) => new Tuple<int, int>(pack, level);

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    // Boots on a save with the given progress, with or without the pack screen of the boot scene.
    static void BootAt(System.Action<LevelPacksModel> progress, bool packScreen = false)
    {
        AppHost.Boot();
        progress(AppHost.Get<LevelPacksModel>());
        // The second boot keeps the save that the progress was written to; the pack screen is
        // placed before start only when asked for.
        AppHost.Boot(false, () =>
        {
            if (!packScreen)
                return;
            Object.Instantiate(AppHost.Data<GameObject>("Progression/Packs"));
        });
    }

    /// <summary>
    /// Single throws unless exactly one button has that pack id.
    /// </summary>
    static LevelPackButton PackButton(int pack) => Find<LevelPacksView>().GetComponentsInChildren<LevelPackButton>().Single(b => b.PackID == pack);

    static void CompletePack0(LevelPacksModel packs)
    {
        // Pack 0 has five levels here; all of them get three stars.
        for (int level = 0; level < 5; level++)
            packs.SetLevelCompleted(0, level, 3);
    }

    static TabView Tab(TabType type) => AppHost.Make<TabView>(v => v.tabType = type);

    static TabToggle Toggle(TabType type) => AppHost.Make<TabToggle>(t =>
    {
        // The toggle's icon, active background and title are private fields and must be set before
        // it starts.
        t.tabType = type;
        AppHost.Set(t, "icon", Child(t.transform).AddComponent<Image>());
        AppHost.Set(t, "activeBg", Child(t.transform).AddComponent<TabActiveBg>());
        AppHost.Set(t, "title", Child(t.transform).AddComponent<Text>());
    });

    static GameObject Child(Transform parent, string name = "Child")
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    [Fact]
    public void LoadRestartAndContinueLoadTheirLevels()
    {
        AppHost.Boot();
        int loads = 0;
        AppHost.Get<GameplayLoadedSignal>().AddListener(l => loads++);

        // A load sets the current level and raises one loaded event. A restart reloads the same
        // level; continue moves on to (0,2).
        AppHost.Load(0, 1);
        Assert.True(L(0, 1) == TApi.currentLevel);
        Assert.Equal(1, loads);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);

        AppHost.Get<RestartGameplaySignal>().Dispatch();
        Simulation.Advance(1f);
        Assert.Equal(2, loads);
        Assert.True(L(0, 1) == TApi.currentLevel);

        AppHost.Get<ContinueGameplaySignal>().Dispatch();
        Simulation.Advance(1f);
        Assert.Equal(3, loads);
        Assert.True(L(0, 2) == TApi.currentLevel);
    }

    [Fact]
    public void TheLoaderWindowCoversALevelLoad()
    {
        AppHost.Boot();
        int loads = 0;
        AppHost.Get<GameplayLoadedSignal>().AddListener(l => loads++);
        // One step after the signal, the loader is shown and no load has finished; after a second,
        // the level has loaded and the loader is gone.
        AppHost.Get<LoadGameplaySignal>().Dispatch(L(0, 1));
        Simulation.Step();
        Assert.NotNull(Find<AsyncLoaderWindow>());
        Assert.Equal(0, loads);
        Simulation.Advance(1f);
        Assert.Equal(1, loads);
        Assert.Null(Find<AsyncLoaderWindow>());
    }

    [Fact]
    public void WinSavesTheLevelShowsTheResultAndPaysNewStars()
    {
        AppHost.Boot();
        AppHost.Load(0, 1);
        var economy = AppHost.Get<EconomyModel>();
        var packs = AppHost.Get<LevelPacksModel>();
        int currency = economy.CurrencyAmount;

        // Each new star pays 5: two stars on the first win show "+10".
        TApi.GameplayWon(2, 3);
        Simulation.Advance(1f);
        Assert.True(packs.IsLevelCompleted(0, 1));
        Assert.Equal(2, packs.NumCollectedStars(0, 1));
        var window = Find<ResultWindow>();
        Assert.NotNull(window);
        // The name shows pack and level counting from 1, so (0,1) reads "1-2".
        Assert.Equal("1-2", AppHost.Field<Text>(window, "levelName").text);
        Assert.Equal("+10", AppHost.Field<Text>(AppHost.Field<ResultCurrency>(window, "resultCurrency"), "amountText").text);
        // After three seconds of star animation, the first two stars are lit and the 10 have been
        // paid.
        Simulation.Advance(3f);
        Assert.Equal(new[] { true, true, false }, window.GetComponentsInChildren<ResultStar>()
            .Select(s => AppHost.Field<Image>(s, "starImage").color == AppHost.Field<Color>(s, "activeColor")));
        Assert.Equal(currency + 10, economy.CurrencyAmount);

        // Restart closes the result window and keeps the same level.
        AppHost.Click(window.GetComponentInChildren<ResultRestartButton>());
        Assert.Null(Find<ResultWindow>());
        Assert.True(L(0, 1) == TApi.currentLevel);

        // Three stars with two already earned is one new star, so "+5" is shown, bringing the
        // total to 15, and the stored stars rise to 3.
        TApi.GameplayWon(3, 3);
        Simulation.Advance(1f);
        window = Find<ResultWindow>();
        Assert.Equal("+5", AppHost.Field<Text>(AppHost.Field<ResultCurrency>(window, "resultCurrency"), "amountText").text);
        Simulation.Advance(3f);
        Assert.Equal(currency + 15, economy.CurrencyAmount);
        Assert.Equal(3, packs.NumCollectedStars(0, 1));

        AppHost.Click(window.GetComponentInChildren<ResultContinueButton>());
        Simulation.Advance(1f);
        Assert.Null(Find<ResultWindow>());
        Assert.True(L(0, 2) == TApi.currentLevel);
    }

    [Fact]
    public void StarsAndLevelNumberShowInTheLevel()
    {
        AppHost.Boot();
        var stars = AppHost.Make<GameplayStarsView>(v =>
        {
            // Builds four star slots, each with an image below it; a three-star level shows only
            // three of them.
            for (int i = 0; i < 4; i++)
                Child(Child(v.transform).AddComponent<GameplayStar>().transform).AddComponent<Image>();
        });
        var label = AppHost.Make<LevelNumberView>();
        // Level (0,3) reads "1-4".
        AppHost.Load(0, 3);
        Assert.Equal("1-4", label.GetComponent<Text>().text);
        var slots = stars.GetComponentsInChildren<GameplayStar>(true);
        Assert.Equal(3, slots.Count(s => s.gameObject.activeSelf));

        // Two of three stars lit leaves only the first two slots active.
        TApi.StarsChanged(2, 3);
        Simulation.Advance(1f);
        Assert.Equal(new[] { true, true, false, false }, slots.Select(s => AppHost.Field<bool>(s, "isActive")));

        // Once its view is gone, a level load no longer reaches it.
        Object.Destroy(stars.gameObject);
        Simulation.Step();
        Assert.DoesNotContain("Exception", AppHost.Capture(() => AppHost.Load(0, 2)));
    }

    [Fact]
    public void HintsCostOncePerLevelAndPulseAfterAWhile()
    {
        AppHost.Boot();
        // The button's price text, price object, active object and glow image are private fields,
        // filled before it starts.
        var button = AppHost.Make<HintsButton>(b =>
        {
            AppHost.Set(b, "hintPrice", Child(b.transform).AddComponent<Text>());
            AppHost.Set(b, "hintPriceGO", Child(b.transform));
            AppHost.Set(b, "activeGO", Child(b.transform));
            AppHost.Set(b, "ctaTarget", Child(b.transform).AddComponent<Image>());
        });
        var glow = AppHost.Field<Image>(button, "ctaTarget");
        AppHost.Load(0, 1);
        var economy = AppHost.Get<EconomyModel>();
        // Sets currency to exactly 30, whatever the boot left.
        economy.AddCurrency(30 - economy.CurrencyAmount);
        int on = 0, off = 0;
        UnityEngine.Events.UnityAction onHint = () => on++, offHint = () => off++;
        TApi.HintsActivated += onHint;
        TApi.HintsDeactivated += offHint;
        try
        {
            // The first hint costs 20 (30 becomes 10). Clicking again turns hints off and then on
            // with no further charge, since the price is paid once per level; the price object
            // then hides.
            AppHost.Click(button);
            Assert.Equal((1, 0, 10), (on, off, economy.CurrencyAmount));
            Assert.True(AppHost.Field<GameObject>(button, "activeGO").activeSelf);
            AppHost.Click(button);
            AppHost.Click(button);
            Assert.Equal((2, 1, 10), (on, off, economy.CurrencyAmount));
            Assert.False(AppHost.Field<GameObject>(button, "hintPriceGO").activeSelf);
            // A restart of the same level turns hints back on for free.
            AppHost.Get<RestartGameplaySignal>().Dispatch();
            Simulation.Advance(1f);
            Assert.Equal((3, 1), (on, off));

            // A new level turns hints off, and the price is now 40. With 10 on hand the click
            // opens the no-currency window and charges nothing.
            AppHost.Load(0, 2);
            Assert.Equal((3, 2), (on, off));
            Assert.Equal("40", AppHost.Field<Text>(button, "hintPrice").text);
            AppHost.Click(button);
            Assert.NotNull(Find<NoCurrencyWindow>());
            Assert.Equal((3, 2, 10), (on, off, economy.CurrencyAmount));
            Assert.False(button.cta);
            // After about 15 seconds without a hint, the button pulses and its glow leaves white;
            // adding 30 (making 40) and buying clears it.
            Simulation.Advance(15.2f);
            Assert.True(button.cta);
            Assert.NotEqual(Color.white, glow.color);
            economy.AddCurrency(30);
            AppHost.Click(button);
            Assert.Equal((4, 2, 0), (on, off, economy.CurrencyAmount));
            Assert.Equal(Color.white, glow.color);
        }
        finally
        {
            TApi.HintsActivated -= onHint;
            TApi.HintsDeactivated -= offHint;
        }
    }

    [Fact]
    public void ATabToggleShowsItsTabAndTheTopBarFollows()
    {
        AppHost.Boot();
        var tabs = new[] { Tab(TabType.Gameplay), Tab(TabType.LevelPacks), Tab(TabType.Marketplace) };
        var toggles = new[] { Toggle(TabType.Gameplay), Toggle(TabType.LevelPacks), Toggle(TabType.Marketplace) };
        var topBar = AppHost.Make<TopBar>(b => b.gameObject.AddComponent<RectTransform>());

        // Tabs are shown in the order 2, 1, 0. Only the chosen tab's canvas and toggle are active,
        // and the top bar sits at y 1000 only on the Gameplay tab.
        foreach (int shown in new[] { 2, 1, 0 })
        {
            AppHost.Click(toggles[shown]);
            Assert.Equal((TabType)shown, AppHost.Get<TabModel>().currentTab);
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == shown), tabs.Select(t => t.GetComponent<Canvas>().enabled));
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == shown), toggles.Select(t => AppHost.Field<bool>(t, "isActive")));
            Assert.Equal(shown == 0 ? 1000f : 0f, topBar.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    [Fact]
    public void TheGameplayTabWithNoLevelOpensTheLockedWindow()
    {
        // With pack 0 complete and pack 1 locked, the boot shows the locked window; once it is
        // closed, the Gameplay toggle has no level to open, so it switches to the packs tab and
        // reopens the locked window titled "Current".
        BootAt(CompletePack0);
        var toggle = Toggle(TabType.Gameplay);
        AppHost.Click(Find<LevelPackLockedWindow>().GetComponentInChildren<WindowCloseButton>());
        Assert.Null(Find<LevelPackLockedWindow>());

        AppHost.Click(toggle);
        Assert.Equal(TabType.LevelPacks, AppHost.Get<TabModel>().currentTab);
        Assert.Equal("Current", AppHost.Field<Text>(Find<LevelPackLockedWindow>(), "title").text);
    }

    [Fact]
    public void LeavingGameplayPromptsBackToTheGameAtMostThreeTimes()
    {
        AppHost.Boot();
        var packsToggle = Toggle(TabType.LevelPacks);
        var prompt = AppHost.Make<BackToGameView>(v => { v.gameObject.AddComponent<RectTransform>(); Child(v.transform).AddComponent<BackToGameButton>(); });
        var back = prompt.GetComponentInChildren<BackToGameButton>();
        // The prompt after leaving gameplay is offered on the first three leaves only; pressing
        // back each time returns to Gameplay and disables the prompt.
        for (int i = 0; i < 4; i++)
        {
            AppHost.Click(packsToggle);
            Simulation.Advance(3f);
            Assert.Equal(i < 3, prompt.GetComponent<CanvasGroup>().interactable);
            AppHost.Click(back);
            Assert.Equal(TabType.Gameplay, AppHost.Get<TabModel>().currentTab);
            Assert.False(prompt.GetComponent<CanvasGroup>().interactable);
        }
    }

    [Fact]
    public void AnUnlockedPackShowsItsLevelsAndPlaysOneAndALockedPackOffersItsUnlock()
    {
        BootAt(packs =>
        {
            // Level 4 gets two stars, which gives 14 of 15 stars and a silver medal.
            for (int level = 0; level < 5; level++)
                packs.SetLevelCompleted(0, level, level == 4 ? 2 : 3);
            packs.UnlockPack(1);
        }, true);
        AppHost.Get<ShowTabSignal>().Dispatch(TabType.LevelPacks);
        Simulation.Advance(1f);
        var info = PackButton(0).GetComponent<LevelPackInfoView>();
        Assert.Equal("5/5", AppHost.Field<Text>(AppHost.Field<PrineRex.Utils.UI.IntCounter>(info, "levelsCounter"), "text").text);
        Assert.Equal("14/15", AppHost.Field<Text>(AppHost.Field<PrineRex.Utils.UI.IntCounter>(AppHost.Field<LevelPackStars>(info, "stars"), "counter"), "text").text);
        Assert.Equal(LevelPackMedalType.Silver, AppHost.Field<LevelPackMedalType>(AppHost.Field<LevelPackMedal>(info, "medal"), "currentType"));

        AppHost.Click(PackButton(0));
        var pack = Find<LevelPackView>();
        Assert.Equal("Spark", AppHost.Field<Text>(pack.LevelPackInfo, "title").text);
        var buttons = pack.LevelButtons;
        // Sprite names encode the lit stars: "111" for three stars, "110" for two.
        Assert.Equal(new[] { "111", "111", "111", "111", "110" }, buttons.Select(b => b.GetComponentInChildren<LevelButtonStars>().GetComponent<Image>().sprite.name));
        Assert.All(buttons, b => Assert.False(AppHost.Field<GameObject>(b, "lockGO").activeSelf));
        // After hiding and clicking the pack again, the same view shows with its five buttons.
        AppHost.Get<HideLevelPackSignal>().Dispatch();
        AppHost.Click(PackButton(0));
        Simulation.Advance(1f);
        Assert.True(pack.gameObject.activeSelf);
        Assert.Equal(5, buttons.Count);

        // A level button loads that level, switches to the Gameplay tab and hides the pack view.
        AppHost.Click(buttons[2]);
        Assert.True(L(0, 2) == TApi.currentLevel);
        Assert.Equal(TabType.Gameplay, AppHost.Get<TabModel>().currentTab);
        Assert.False(pack.gameObject.activeSelf);

        AppHost.Get<ShowTabSignal>().Dispatch(TabType.LevelPacks);
        // Pack 2 is still locked, so its button opens the locked window titled "Circuit".
        AppHost.Click(PackButton(2));
        Assert.Equal("Circuit", AppHost.Field<Text>(Find<LevelPackLockedWindow>(), "title").text);
    }

    [Fact]
    public void ALockedPackUnlocksWithEnoughCurrency()
    {
        BootAt(CompletePack0);
        var economy = AppHost.Get<EconomyModel>();
        // At 299 the price of 300 is one short: the click opens the no-currency window and the
        // pack stays locked.
        economy.AddCurrency(299);
        Assert.Equal("300", AppHost.Field<Text>(Find<LevelPackLockedWindow>(), "price").text);
        var unlock = Find<LevelPackLockedWindow>().GetComponentInChildren<UnlockLevelPackCurrencyButton>();
        AppHost.Click(unlock);
        Assert.NotNull(Find<NoCurrencyWindow>());
        Assert.False(AppHost.Get<LevelPacksModel>().IsPackUnlocked(1));

        // With exactly 300, the unlock spends all of it, closes the window and loads (1,0) while
        // the packs tab stays open; the unlock survives a reboot on the same save.
        economy.AddCurrency(1);
        AppHost.Click(unlock);
        Assert.Equal(0, economy.CurrencyAmount);
        Assert.Null(Find<LevelPackLockedWindow>());
        Assert.True(L(1, 0) == TApi.currentLevel);
        Assert.Equal(TabType.LevelPacks, AppHost.Get<TabModel>().currentTab);
        AppHost.Boot(freshSave: false);
        Assert.True(AppHost.Get<LevelPacksModel>().IsPackUnlocked(1));
    }

    [Fact]
    public void ALockedPackUnlocksWithAWatchedAdOnly()
    {
        BootAt(CompletePack0);
        var unlock = Find<LevelPackLockedWindow>().GetComponentInChildren<UnlockLevelPackAdButton>();
        // An unwatched ad leaves the pack locked and the window open; a plain click then unlocks
        // it and loads its first level.
        AppHost.Ad(false, () => AppHost.Click(unlock));
        Assert.False(AppHost.Get<LevelPacksModel>().IsPackUnlocked(1));
        Assert.NotNull(Find<LevelPackLockedWindow>());

        AppHost.Click(unlock);
        Assert.True(AppHost.Get<LevelPacksModel>().IsPackUnlocked(1));
        Assert.Null(Find<LevelPackLockedWindow>());
        Assert.True(L(1, 0) == TApi.currentLevel);
    }

    [Fact]
    public void APacksRewardIsClaimedOnceAfterItsLastLevelThenTheNextLockedPackIsOffered()
    {
        // With levels 0 to 3 complete, the current level is (0,4). Winning it and continuing opens
        // the packs tab with a reward of "+100".
        BootAt(packs => { for (int level = 0; level < 4; level++) packs.SetLevelCompleted(0, level, 3); });
        Assert.True(L(0, 4) == TApi.currentLevel);
        var economy = AppHost.Get<EconomyModel>();
        TApi.GameplayWon(3, 3);
        Simulation.Advance(5f);
        AppHost.Click(Find<ResultWindow>().GetComponentInChildren<ResultContinueButton>());
        Assert.Equal(TabType.LevelPacks, AppHost.Get<TabModel>().currentTab);
        var reward = Find<LevelPackRewardWindow>();
        Assert.Equal("+100", AppHost.Field<Text>(reward, "reward").text);
        int currency = economy.CurrencyAmount;

        // The claim pays 100 within two seconds, marks the reward claimed, closes the window and
        // offers the next locked pack as "Current".
        AppHost.Click(reward.GetComponentInChildren<ClaimLevelPackRewardButton>());
        Simulation.Advance(2f);
        Assert.Equal(currency + 100, economy.CurrencyAmount);
        Assert.True(AppHost.Get<LevelPacksModel>().IsRewardClaimed(0));
        Assert.Null(Find<LevelPackRewardWindow>());
        Assert.Equal("Current", AppHost.Field<Text>(Find<LevelPackLockedWindow>(), "title").text);
    }

    [Fact]
    public void ContinueCrossesIntoAnUnlockedPackAndStopsQuietlyAfterTheLastLevel()
    {
        BootAt(packs =>
        {
            // Rewards are pre-claimed so that no reward window appears. Continuing from (0,4) goes
            // straight to (1,0), and continuing from (2,3) opens the packs tab with no locked
            // window.
            CompletePack0(packs);
            packs.SetRewardClaimed(0);
            packs.SetRewardClaimed(2);
            packs.UnlockPack(1);
            packs.UnlockPack(2);
        });
        AppHost.Load(0, 4);
        AppHost.Get<ContinueGameplaySignal>().Dispatch();
        Simulation.Advance(1f);
        Assert.True(L(1, 0) == TApi.currentLevel);
        Assert.Null(Find<LevelPackRewardWindow>());

        AppHost.Load(2, 3);
        AppHost.Get<ContinueGameplaySignal>().Dispatch();
        Simulation.Advance(1f);
        Assert.Equal(TabType.LevelPacks, AppHost.Get<TabModel>().currentTab);
        Assert.Null(Find<LevelPackLockedWindow>());
    }
}
