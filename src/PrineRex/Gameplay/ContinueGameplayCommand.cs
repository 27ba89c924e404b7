/*
 * Handles moving on after a level. If the last level of a pack is finished with its reward
 * unclaimed, it switches to the level packs tab and shows the reward. On the next run, once the
 * reward is claimed, it plays the closing animation and sound before loading onward. In every
 * other case it loads the next level. If no level loads, it returns to the level packs tab.
 */
using System.Collections;
using PrineRex.Audio;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using PrineRex.Utils.UI;
using UnityEngine;

namespace PrineRex.Gameplay
{
    public class ContinueGameplayCommand : TapCommand
    {
        [Inject] private GameplayModel gameplayModel;
        [Inject] private ShowTabSignal showTab;
        [Inject] private LevelPacksConfig levelPacksConfig;
        [Inject] private ShowLevelPackLockedSignal showLevelPackLocked;
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private ShowLevelPackRewardSignal showLevelPackReward;
        [Inject] private SetLevelPackInfoRefreshPauseSignal setLevelPackInfoRefreshPause;
        [Inject] private AudioClipsConfig audioClipsConfig;
        [Inject] private AudioPlayerModel audioPlayerModel;
        
        /// <summary>
        /// Static, so the flag survives between command instances and links the reward run to the
        /// later finishing run.
        /// </summary>
        private static bool wasAnimating;
        
        public override void Execute()
        {
            if (levelPacksModel.IsLevelLastInPack(gameplayModel.currentLevel))
            {
                if (!levelPacksModel.IsRewardClaimed(gameplayModel.currentLevel.first))
                {
                    CoroutineManager.StartCoroutine(AnimateLevelPackReward());
                    return;
                }
                if (wasAnimating)
                {
                    CoroutineManager.StartCoroutine(FinishLevelPackRewardAnimation());
                    return;
                }
            }
            TryLoadNextLevel();
        }

        private IEnumerator AnimateLevelPackReward()
        {
            // Retain keeps the command alive across the coroutine's wait, and Release ends it.
            Retain();
            // Input stays off during the half-second tab switch, so no tap lands mid-transition.
            TapInput.Enabled = false;
            wasAnimating = true;
            showTab.Dispatch(TabType.LevelPacks);
            yield return new WaitForSeconds(.5f);
            TapInput.Enabled = true;
            showLevelPackReward.Dispatch(gameplayModel.currentLevel.first);
            Release();
        }
        
        private IEnumerator FinishLevelPackRewardAnimation()
        {
            TapInput.Enabled = false;
            yield return new WaitForSeconds(.7f);
            setLevelPackInfoRefreshPause.Dispatch(false);
            audioPlayerModel.PlaySfx(audioClipsConfig.levelPackComplete3);
            yield return new WaitForSeconds(.5f);
            TapInput.Enabled = true;
            wasAnimating = false;
            TryLoadNextLevel();
        }

        private void TryLoadNextLevel()
        {
            if (!gameplayModel.LoadNextLevel())
            {
                // Example: 3 packs with 20 levels in the last one give (2, 19).
                Tuple<int, int> lastLevel = new Tuple<int, int>(levelPacksConfig.NumPacks - 1, levelPacksConfig.GetPack(levelPacksConfig.NumPacks - 1).NumLevels - 1);
                if (gameplayModel.currentLevel != lastLevel)
                {
                    // The locked notice targets the pack after the current one. It is skipped when
                    // the current level compares equal to that last level.
                    showLevelPackLocked.Dispatch(gameplayModel.currentLevel.first + 1);
                }
                showTab.Dispatch(TabType.LevelPacks);
            }
        }
    }
}
