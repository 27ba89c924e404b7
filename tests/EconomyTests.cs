/*
 * Drives the shop, currency, no-ads, skin and spin features through a booted app with its UI and
 * signals, and checks the resulting state. Each test boots, places pieces of the boot scene from
 * test data, clicks buttons or dispatches signals, and advances simulated time so that delayed
 * handlers and animations finish before anything is read. A store purchase is seen only through
 * the product id on PurchaseInitiatedSignal; currency and no-ads are granted only once a success
 * arrives on PurchaseCompleteSignal. Ads are answered through AppHost.Ad with a watched or
 * unwatched result. Results are read back from EconomyModel, NoAdsModel, the shown windows and the
 * log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using AppodealAds.Unity.Api;
using PrineRex.Ads;
using PrineRex.Api;
using PrineRex.AsyncLoader;
using PrineRex.Economy;
using PrineRex.Gameplay;
using PrineRex.IAP;
using PrineRex.LevelPacks;
using PrineRex.Marketplace;
using PrineRex.NoAds;
using PrineRex.Result;
using PrineRex.Skins;
using PrineRex.Spin;
using PrineRex.Utils.Structures;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class EconomyTests
{
    // Puts a piece of the boot scene (tests/Data/Economy) in place under the parent.
    static GameObject Place(string name, Transform parent)
    {
        // Clones the asset under Economy/ and parents the clone; tests work on the clone, so the
        // loaded asset itself stays unchanged.
        return Object.Instantiate(AppHost.Data<GameObject>("Economy/" + name), parent);
    }

    static GameObject Shop()
    {
        // Boot must come first so that the placed shop starts inside the booted app; the single
        // step then lets the shop's views run their start-up before any test reads them.
        AppHost.Boot();
        GameObject shop = Place("Marketplace", AppHost.Root.transform);
        Simulation.Step();
        return shop;
    }

    static int Currency => AppHost.Get<EconomyModel>().CurrencyAmount;
    static bool NoAds => AppHost.Get<NoAdsModel>().NoAds;
    /// <summary>
    /// FindObjectOfType gives null when no such window exists, so Assert.Null on this means the
    /// window is hidden or was never shown.
    /// </summary>
    static T Shown<T>() where T : Window => Object.FindObjectOfType<T>();

    // What the store reports after a paid purchase whose receipt passed the check.
    static void PaidBehindTheCheck(string productID)
    {
        // Sends a success straight to the purchase-complete handlers, skipping the store; the
        // second of simulated time lets those handlers grant the product before the test reads
        // currency or no-ads.
        AppHost.Get<PurchaseCompleteSignal>().Dispatch(new PurchaseResultData(productID, PurchaseStatus.Success));
        Simulation.Advance(1f);
    }

    static System.Func<string> Purchases()
    {
        // Only the most recent initiated product id is kept, each initiation overwriting the last,
        // so the returned function must be read after each click; it gives null until a purchase
        // starts.
        string productID = null;
        AppHost.Get<PurchaseInitiatedSignal>().AddListener(id => productID = id);
        return () => productID;
    }

    [Fact]
    public void StoreStartsWithTheConfigProductsAndAnUnpaidPurchaseShowsTheLoaderThenFails()
    {
        GameObject shop = Shop();
        var config = AppHost.Get<IAPConfig>();
        var iap = AppHost.Get<IAPModel>();
        // Before the store reports any prices, every configured product, consumable or not, shows
        // its default price string.
        foreach (ProductData product in config.consumables.Concat(config.nonConsumables))
            Assert.Equal(product.defaultPriceString, iap.GetPriceString(product.id));

        var shown = new List<Window>();
        // The loader is hidden again by the time the assertions run, so the windows are collected
        // as they are shown in order to see that it appeared at all.
        AppHost.Get<WindowShownSignal>().AddListener(shown.Add);
        // The unpaid purchase fails within the second advanced: the loader is shown and hidden, a
        // PurchaseFail event naming the product is logged, and currency stays at 0.
        string log = AppHost.Capture(() => { iap.PurchaseProduct(config.consumables[0].id); Simulation.Advance(1f); });
        Assert.Contains(shown, window => window is AsyncLoaderWindow);
        Assert.Null(Shown<AsyncLoaderWindow>());
        Assert.Contains("event: PurchaseFail", log);
        Assert.Contains("productID=" + config.consumables[0].id, log);
        Assert.Equal(0, Currency);

        // Passing true includes inactive children, so the restore button is found even if its
        // object is inactive.
        log = AppHost.Capture(() => AppHost.Click(shop.GetComponentInChildren<RestorePurchasesBtn>(true)));
        Assert.Contains("Restore purchases result: True", log);

        // A store not yet initialized answers a purchase with a failure, which hides the loader.
        var uninitialized = new UnityIAPService();
        PurchaseResultData result = null;
        // The handler has to run inside PurchaseProduct, as result is read right after the call;
        // if it never ran, result would be null and the next line would throw instead of failing
        // an assertion.
        uninitialized.OnPurchase += data => result = data;
        uninitialized.PurchaseProduct(config.consumables[0].id);
        Assert.Equal(PurchaseStatus.Failure, result.status);
    }

    [Fact]
    public void CurrencyItemButtonsBuyTheirProductsAndThePaidPurchaseAddsTheItemsCurrencyAndNoAds()
    {
        GameObject shop = Shop();
        var items = AppHost.Get<EconomyConfig>().CurrencyItems;
        var buttons = shop.GetComponentsInChildren<CurrencyShopItemButton>();
        var purchased = Purchases();

        // The first click only starts the purchase, which is checked by its product id.
        AppHost.Click(buttons[1]);
        Assert.Equal(items[1].id, purchased());
        // Even with the store set to pay, currency stays 0 and NoAds false; only a success sent as
        // PaidBehindTheCheck sends it grants anything. The finally resets the flag so that later
        // purchases are unpaid again.
        UnityPurchasing.PayForPurchases = true;
        try { AppHost.Click(buttons[1]); }
        finally { UnityPurchasing.PayForPurchases = false; }
        Assert.Equal(0, Currency);
        Assert.False(NoAds);

        // Item 0 adds its count without no-ads; item 1 then adds its own count on top and turns
        // no-ads on, so currency ends as the sum of both counts.
        AppHost.Click(buttons[0]);
        PaidBehindTheCheck(purchased());
        Assert.Equal(items[0].count, Currency);
        Assert.False(NoAds);
        AppHost.Click(buttons[1]);
        PaidBehindTheCheck(purchased());
        Assert.Equal(items[0].count + items[1].count, Currency);
        Assert.True(NoAds);
    }

    [Fact]
    public void SpecialOfferButtonShowsASpecialItemAndBuysIt()
    {
        GameObject shop = Shop();
        var button = shop.GetComponentInChildren<SpecialShopItemButton>();
        var purchased = Purchases();
        // Single throws unless exactly one special item has the button's id.
        CurrencyShopItem item = AppHost.Get<EconomyConfig>().SpecialItems.Single(special => special.id == button.ItemID);
        // The count label is "x" followed by the count, for example "x50" for a count of 50, and
        // the price label is the model's price string.
        Assert.Contains(button.GetComponentsInChildren<Text>(), text => text.text == "x" + item.count);
        Assert.Contains(button.GetComponentsInChildren<Text>(), text => text.text == AppHost.Get<IAPModel>().GetPriceString(item.id));

        AppHost.Click(button);
        Assert.Equal(item.id, purchased());
        Assert.Equal(0, Currency);
        PaidBehindTheCheck(purchased());
        Assert.Equal(item.count, Currency);
        Assert.Equal(item.noAds, NoAds);
    }

    [Fact]
    public void RewardedCurrencyButtonPaysAWatchedAdThenWaitsForItsCooldown()
    {
        GameObject shop = Shop();
        var button = shop.GetComponentInChildren<RewardedShopItemButton>();
        var economy = AppHost.Get<EconomyModel>();
        // The button starts disabled by the reward cooldown. Storing a timestamp of "0" puts the
        // last reward far in the past, and one step lets the button see that the cooldown has
        // passed.
        Assert.False(button.Interactable);
        PlayerPrefs.SetString("Economy.RewardedCurrencyTimestamp", "0");
        Simulation.Step();
        Assert.True(button.Interactable);

        // An ad that is not watched pays nothing and leaves the button enabled; the plain click
        // after it earns the reward.
        AppHost.Ad(false, () => AppHost.Click(button));
        Assert.Equal(0, Currency);
        Assert.True(button.Interactable);
        AppHost.Click(button);
        Assert.Equal(AppHost.Get<EconomyConfig>().rewardedCurrencyAmount, Currency);
        // Right after the reward, the remaining cooldown is within 5 seconds of the full
        // configured time, so the button is disabled and a further click pays nothing.
        Assert.True(economy.RewardedTimeRemaining > AppHost.Get<EconomyConfig>().rewardedCurrencyTime - 5);
        Assert.False(button.Interactable);
        AppHost.Click(button);
        Assert.Equal(AppHost.Get<EconomyConfig>().rewardedCurrencyAmount, Currency);
    }

    [Fact]
    public void NoCurrencyWindowClosesOnACurrencyGainOnly()
    {
        AppHost.Boot();
        var economy = AppHost.Get<EconomyModel>();
        // 30 minus 20 leaves 10. A spend is not a gain, so the window stays open; adding 5 is a
        // gain and closes it.
        economy.AddCurrency(30);
        AppHost.Get<WindowFactory>().CreateWindow<NoCurrencyWindow>().Show(0);
        economy.TryUseCurrency(20);
        Simulation.Advance(1f);
        Assert.NotNull(Shown<NoCurrencyWindow>());
        economy.AddCurrency(5);
        Simulation.Advance(1f);
        Assert.Null(Shown<NoCurrencyWindow>());
    }

    [Fact]
    public void SkinShopListsTheConfigSkinsBuysAnAffordableOneEquipsOwnedOnesAndRestartsTheLevel()
    {
        // The skins scene is placed before boot starts and has no parent, so it is a root object.
        AppHost.Boot(beforeStart: () => Place("SkinsScene", null));
        GameObject shop = Place("SkinsShop", AppHost.Root.transform);
        Simulation.Advance(0.5f);
        var config = AppHost.Get<SkinsConfig>();
        var categories = shop.GetComponentsInChildren<SkinsCategoryView>();
        Assert.Equal(config.SkinCategories.Count, categories.Length);
        Assert.Equal("Themes", categories[0].transform.Find("title").GetComponent<Text>().text);
        var buttons = categories[0].GetSkinButtons().ToArray();
        Assert.Equal(config.SkinCategories[0].SkinItems.Select(item => item.id), buttons.Select(button => button.ItemID));

        var economy = AppHost.Get<EconomyModel>();
        var skins = AppHost.Get<SkinsModel>();
        var unlocked = new List<string>();
        AppHost.Get<SkinUnlockedSignal>().AddListener((category, id) => unlocked.Add(id));
        int loads = 0;
        AppHost.Get<LoadingGameplaySignal>().AddListener(level => loads++);
        // One short of the price: the click opens the no-currency window and leaves both the skin
        // and the currency unchanged.
        int price = config.SkinCategories[0].SkinItems[1].price;
        economy.AddCurrency(price - 1);
        AppHost.Click(buttons[1]);
        Assert.NotNull(Shown<NoCurrencyWindow>());
        Assert.False(skins.IsSkinUnlocked(buttons[1].ItemID));
        Assert.Equal(price - 1, Currency);

        // With the exact price, the purchase spends currency down to 0, fires the unlock signal
        // once, saves the id, equips the skin in TApi.currentSkin[0] and reloads the level once.
        economy.AddCurrency(1);
        AppHost.Click(buttons[1]);
        Assert.Equal(0, Currency);
        Assert.Equal(new[] { buttons[1].ItemID }, unlocked);
        Assert.Contains(buttons[1].ItemID, PlayerPrefs.GetString("Skins.Save"));
        Assert.Equal(buttons[1].ItemID, TApi.currentSkin[0]);
        Assert.Equal(1, loads);

        // Owned skins equip without charge: choosing the default skin reloads the level a second
        // time, and choosing skin 1 again equips it without a second unlock or any cost.
        AppHost.Click(buttons[0]);
        Assert.Equal("default", TApi.currentSkin[0]);
        Assert.Equal(2, loads);
        AppHost.Click(buttons[1]);
        Assert.Equal(buttons[1].ItemID, TApi.currentSkin[0]);
        Assert.Single(unlocked);
        Assert.Equal(0, Currency);
    }

    [Fact]
    public void DailySpinOpensTheSpinWindowOnceADayAndItsPrizeIsAdded()
    {
        GameObject shop = Shop();
        var button = shop.GetComponentInChildren<DailyShopItemButton>();
        var config = AppHost.Get<SpinConfig>();
        Assert.False(button.Interactable);
        // The daily spin is not available until the configured first-spin delay has passed; once
        // it has, the button is enabled and its background turns white.
        Simulation.Advance(config.firstDailySpinDelay, 0.25f);
        Assert.True(button.Interactable);
        Assert.Equal(Color.white, AppHost.Field<Graphic>(button, "background").color);

        AppHost.Click(button);
        Assert.NotNull(Shown<SpinWindow>());
        // The first spin follows ftueIndices, so after five seconds it has paid the prize at the
        // first FTUE index.
        Simulation.Advance(5f);
        Assert.Equal(config.prizes[config.ftueIndices[0]].prize, Currency);
        // Once the window is closed, the button stays disabled for the rest of the day, and
        // clicking it shows no spin window.
        AppHost.Get<WindowModel>().Hide<SpinWindow>();
        Simulation.Advance(1f);
        Assert.False(button.Interactable);
        AppHost.Click(button);
        Assert.Null(Shown<SpinWindow>());
    }

    [Fact]
    public void SpinPrizesFollowTheFtueOrderThenTheWeights()
    {
        AppHost.Boot();
        var spin = AppHost.Get<SpinModel>();
        var config = AppHost.Get<SpinConfig>();
        int paid = 0;
        // Each ClaimPrize moves on to the next FTUE index, so unweighted picks return ftueIndices
        // in order and the claimed prizes sum to the currency.
        foreach (int index in config.ftueIndices)
        {
            Assert.Equal(index, spin.GetPrizeIndex(false));
            spin.ClaimPrize();
            paid += config.prizes[index].prize;
        }
        Assert.Equal(paid, Currency);
        // With every weight zero except that of index 4, the weighted pick can only return 4.
        foreach (SpinPrizeData prize in config.prizes)
            prize.weight = 0;
        config.prizes[4].weight = 1;
        Assert.Equal(4, spin.GetPrizeIndex(false));
    }

    [Fact]
    public void LevelSpinIsFreeForTheFirstLevelsThenNeedsAWatchedAd()
    {
        AppHost.Boot();
        // Level (0,0) is completed and (0,1) loaded so that a win shows the result window; a
        // probability of 1 offers the level spin on every win.
        AppHost.Get<LevelPacksModel>().SetLevelCompleted(0, 0, 3);
        AppHost.Get<LoadGameplaySignal>().Dispatch(new Tuple<int, int>(0, 1));
        Simulation.Advance(1f);
        AppHost.Get<SpinConfig>().levelSpinProbability = 1f;
        var windows = AppHost.Get<WindowModel>();
        int free = AppHost.Get<SpinConfig>().numFreeLevelSpins;
        // free+1 watched ads followed by one unwatched ad: with 2 free spins the sequence is true,
        // true, true, false. While the spin is free the ad result does not matter; after that the
        // spin window opens only for a watched ad.
        foreach (bool watched in Enumerable.Repeat(true, free + 1).Append(false))
        {
            TApi.GameplayWon(3, 3);
            Simulation.Advance(1f);
            var button = Shown<ResultWindow>().GetComponentInChildren<LevelSpinButton>();
            // adIcon is a private field, read by reflection; it is shown exactly when the spin is
            // not free.
            var adIcon = (GameObject)typeof(LevelSpinButton).GetField("adIcon", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(button);
            Assert.Equal(!button.IsSpinFree, adIcon.activeSelf);
            bool wasFree = button.IsSpinFree;
            AppHost.Ad(watched, () => AppHost.Click(button));
            Assert.Equal(wasFree || watched, Shown<SpinWindow>() != null);
            Simulation.Advance(5f);
            windows.Hide<SpinWindow>();
            windows.Hide<ResultWindow>();
            Simulation.Advance(1f);
        }
        Assert.False(AppHost.Get<SpinModel>().IsLevelSpinFree);
    }

    [Fact]
    public void DoublingTheSpinPrizeNeedsAWatchedAd()
    {
        AppHost.Boot();
        // An unwatched ad keeps the prize once; a watched ad doubles it. For example, 100 before
        // and a prize of 20 gives 120 or 140. Either way the window closes.
        foreach (bool watched in new[] { false, true })
        {
            int before = Currency;
            AppHost.Get<ShowSpinWindowSignal>().Dispatch(false);
            Simulation.Advance(5f);
            int prize = Currency - before;
            Assert.True(prize > 0);
            AppHost.Ad(watched, () => AppHost.Click(Object.FindObjectOfType<SpinDoubleButton>()));
            Assert.Equal(before + (watched ? 2 : 1) * prize, Currency);
            Assert.Null(Shown<SpinWindow>());
        }
    }

    [Fact]
    public void NoAdsButtonsBuyNoAdsAndThePaidPurchaseHidesTheBannerButtonsAndWindow()
    {
        AppHost.Boot();
        // The second boot keeps the save that the first one made and starts with the banner shown.
        AppHost.Boot(freshSave: false);
        Assert.True(AppHost.Get<IAdsModel>().IsBannerShown);
        GameObject shop = Place("Marketplace", AppHost.Root.transform);
        var config = AppHost.Get<NoAdsConfig>();
        var purchased = Purchases();
        var window = AppHost.Get<WindowFactory>().CreateWindow<NoAdsWindow>();
        window.Show();
        Simulation.Step();

        // Single throws unless exactly one of the window's buttons buys with currency; that button
        // starts removeAdsWithCurrency, and the shop's NoAdsBtn starts removeAdsID. Neither grants
        // anything without payment.
        AppHost.Click(window.GetComponentsInChildren<NoAdsWindowButton>().Single(button => button.withCurrency));
        Assert.Equal(config.removeAdsWithCurrency.id, purchased());
        var noAdsButton = shop.GetComponentInChildren<NoAdsBtn>();
        AppHost.Click(noAdsButton);
        Assert.Equal(config.removeAdsID, purchased());
        Assert.False(NoAds);

        // Paying for removeAdsID turns no-ads on, hides the banner, deactivates the shop button
        // and closes the window; paying for the currency bundle then adds its count to currency,
        // which was 0.
        PaidBehindTheCheck(purchased());
        Assert.True(NoAds);
        Assert.False(AppHost.Get<IAdsModel>().IsBannerShown);
        Assert.False(noAdsButton.gameObject.activeSelf);
        Assert.Null(Shown<NoAdsWindow>());
        PaidBehindTheCheck(config.removeAdsWithCurrency.id);
        Assert.Equal(config.removeAdsWithCurrency.count, Currency);
    }

    [Fact]
    public void NoAdsWindowIsOfferedAfterAnInterstitialOnceADayUpToItsTriesAfterItsLevels()
    {
        AppHost.Boot();
        var config = AppHost.Get<NoAdsConfig>();
        var levelPacks = AppHost.Get<LevelPacksModel>();
        int offers = 0;
        AppHost.Get<WindowShownSignal>().AddListener(window => offers += window is NoAdsWindow ? 1 : 0);
        // Setting NoAds.ShowDay to -1 makes the stored offer day differ from today, as if a day
        // had passed. The ad is then reported finished, any offer window is closed, and a second
        // is advanced.
        System.Action<AdPlacement, bool> adClosed = (placement, nextDay) =>
        {
            if (nextDay)
                PlayerPrefs.SetInt("NoAds.ShowDay", -1);
            AppHost.Get<AdCompleteSignal>().Dispatch(new AdResultData(placement, AdResult.Finished, "Appodeal"));
            AppHost.Get<WindowModel>().Hide<NoAdsWindow>();
            Simulation.Advance(1f);
        };
        var packs = AppHost.Get<LevelPacksConfig>();
        // Takes the first minLevelsCompleted levels across the packs in order. An ad closed before
        // each of these completions makes no offer.
        foreach (var (pack, level) in Enumerable.Range(0, packs.NumPacks)
            .SelectMany(pack => Enumerable.Range(0, packs.GetPack(pack).NumLevels).Select(level => (pack, level))).Take(config.minLevelsCompleted))
        {
            adClosed(AdPlacement.Level, true);
            Assert.Equal(0, offers);
            levelPacks.SetLevelCompleted(pack, level, 3);
        }
        // With enough levels done, an ad in the Currency placement still makes no offer; the next
        // Level ad on the same day does. A Focus ad that day makes no second offer.
        adClosed(AdPlacement.Currency, true);
        Assert.Equal(0, offers);
        adClosed(AdPlacement.Level, false);
        Assert.Equal(1, offers);
        adClosed(AdPlacement.Focus, false);
        Assert.Equal(1, offers);
        // The first offer counts as try 1. With maxTryCount 3, days 1 and 2 add offers 2 and 3,
        // and day 3 adds none.
        for (int day = 1; day <= config.maxTryCount; day++)
            adClosed(AdPlacement.Focus, true);
        Assert.Equal(config.maxTryCount, offers);
    }
}
