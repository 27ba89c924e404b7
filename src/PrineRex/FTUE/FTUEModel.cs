/*
 * Tracks whether the player is still in the opening tutorial levels of pack 0. Init computes the
 * flag and subscribes to gameplay loads. Each load recomputes the flag, and FTUERefreshSignal is
 * dispatched only when the player leaves the tutorial, never on entering it.
 */
using JetBrains.Annotations;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.FTUE
{
    [UsedImplicitly]
    public class FTUEModel
    {
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private LevelPacksConfig levelPacksConfig;
        [Inject] private GameplayLoadedSignal gameplayLoaded;
        [Inject] private FTUERefreshSignal ftueRefresh;
        private bool isFTUE;
        
        public void Init()
        {
            gameplayLoaded.AddListener(OnGameplayLoaded);
            isFTUE = CalculateFTUE();
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            // Example: pack 0 with tutorial, tutorial and normal levels gives NumFTUELevels 2.
            // Once CurrentLevel(0) reaches 2, the flag flips from true to false and false is
            // dispatched.
            bool wasFTUE = isFTUE;
            isFTUE = CalculateFTUE();
            if (wasFTUE && !isFTUE)
            {
                ftueRefresh.Dispatch(isFTUE);
            }
        }

        private bool CalculateFTUE()
        {
            // Any pack past the first ends the tutorial, whatever the level.
            if (levelPacksModel.CurrentPack() > 0)
            {
                return false;
            }
            if (levelPacksModel.CurrentLevel(0) < NumFTUELevels)
            {
                return true;
            }
            return false;
        }

        public bool IsFTUE => isFTUE;

        /// <summary>
        /// Count of tutorial levels at the start of pack 0; all of its levels if every one is a
        /// tutorial.
        /// </summary>
        public int NumFTUELevels
        {
            get
            {
                if (levelPacksConfig.NumPacks == 0)
                {
                    return 0;
                }
                LevelPackData levelPack = levelPacksConfig.GetPack(0);
                for (int i = 0; i < levelPack.NumLevels; i++)
                {
                    if (!levelPack.GetLevel(i).isTutorial)
                    {
                        return i;
                    }
                }
                return levelPack.NumLevels;
            }
        }
    }
}
