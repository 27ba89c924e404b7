/*
 * Boots the app through AppHost and checks where startup lands: the gameplay tab on level (0, 0)
 * for a plain boot, the level-pack tab with the locked-pack window when saved progress has
 * finished pack 0 but pack 1 stays locked, and a replay of the very last level once every pack is
 * unlocked and finished. Progress written through the models carries into a reboot with freshSave
 * false, so the order of boots and writes in each test matters.
 */
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Tab;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreshSaveStartsTheFirstLevel()
    {
        AppHost.Boot();

        Assert.Equal(TabType.Gameplay, AppHost.Get<TabModel>().currentTab);
        Assert.True(new Tuple<int, int>(0, 0) == PrineRex.Api.TApi.currentLevel);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Null(Object.FindObjectOfType<LevelPackLockedWindow>());
    }

    [Fact]
    public void SaveOnALockedPackOpensThePackScreenWithItsLockedWindowAndAFinishedGameReplaysItsLastLevel()
    {
        AppHost.Boot();
        var levelPacks = AppHost.Get<LevelPacksModel>();
        var config = AppHost.Get<LevelPacksConfig>();
        // Scoring 3 on every level of pack 0 finishes it, yet the assertion below shows this alone
        // leaves pack 1 locked.
        for (int level = 0; level < config.GetPack(0).NumLevels; level++)
            levelPacks.SetLevelCompleted(0, level, 3);

        AppHost.Boot(freshSave: false);

        Assert.Equal(TabType.LevelPacks, AppHost.Get<TabModel>().currentTab);
        Assert.False(AppHost.Get<LevelPacksModel>().IsPackUnlocked(1));
        Assert.NotNull(Object.FindObjectOfType<LevelPackLockedWindow>());
        Assert.NotEqual("Gameplay", SceneManager.GetActiveScene().name);

        // The model is fetched again after the reboot rather than reusing the earlier reference.
        levelPacks = AppHost.Get<LevelPacksModel>();
        int last = config.NumPacks - 1;
        // Pack 0 is already finished, so the loop unlocks and completes packs 1 through last; with
        // three packs, last is 2.
        for (int pack = 1; pack <= last; pack++)
        {
            levelPacks.UnlockPack(pack);
            for (int level = 0; level < config.GetPack(pack).NumLevels; level++)
                levelPacks.SetLevelCompleted(pack, level, 3);
        }
        AppHost.Boot(freshSave: false);
        // The expected level is the final level of the final pack, for example (2, 9) for three
        // packs of ten levels each.
        Assert.True(new Tuple<int, int>(last, config.GetPack(last).NumLevels - 1) == PrineRex.Api.TApi.currentLevel);
        Assert.Equal(TabType.Gameplay, AppHost.Get<TabModel>().currentTab);
        Assert.Null(Object.FindObjectOfType<LevelPackLockedWindow>());
    }
}
