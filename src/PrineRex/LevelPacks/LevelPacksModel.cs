using JetBrains.Annotations;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Progress through the packs: unlocks, completed levels with their best stars, and claimed
    /// rewards. Pack 0 is always unlocked; a level unlocks once the one before it is completed.
    /// </summary>
    [UsedImplicitly]
    public class LevelPacksModel : JSONSave<LevelPacksSave> {

        [Inject]
        private LevelPacksConfig levelPacksConfig;

        [Inject]
        private LevelPackUnlockedSignal levelPackUnlocked;

        public event UnityAction<int, int> OnLevelCompleted;

        public event UnityAction<int> OnPackUnlocked;

        public LevelPacksModel() : base("LevelPacks.Save") {
        }

        /// <summary>
        /// The first level not completed in an unlocked pack; failing that, the first one not
        /// completed in a locked pack; the last level of the last pack once every level is completed.
        /// </summary>
        public Tuple<int, int> CurrentLevel() {
            Tuple<int, int> lockedLevel = null;
            for (int i = 0; i < levelPacksConfig.NumPacks; i++) {
                int levelID = CurrentLevel(i);
                if (levelID < NumLevels(i)) {
                    if (IsPackUnlocked(i)) {
                        return new Tuple<int, int>(i, levelID);
                    }
                    if (lockedLevel == null) {
                        lockedLevel = new Tuple<int, int>(i, levelID);
                    }
                }
            }
            int lastPack = levelPacksConfig.NumPacks - 1;
            return lockedLevel ?? new Tuple<int, int>(lastPack, NumLevels(lastPack) - 1);
        }

        /// <summary>
        /// The first level of the pack not completed; NumLevels once all are.
        /// </summary>
        public int CurrentLevel(int packID) {
            int numLevels = NumLevels(packID);
            int levelID = 0;
            while (levelID < numLevels && IsLevelCompleted(packID, levelID)) {
                levelID++;
            }
            return levelID;
        }

        /// <summary>
        /// The pack of the current level.
        /// </summary>
        public int CurrentPack() {
            return CurrentLevel().first;
        }

        public Tuple<int, int> NextLevel(Tuple<int, int> level) {
            return NextLevel(level.first, level.second);
        }

        /// <summary>
        /// The next level of the pack, or the first of the next pack when that one is unlocked;
        /// otherwise null.
        /// </summary>
        public Tuple<int, int> NextLevel(int packID, int levelID) {
            if (levelID + 1 < NumLevels(packID)) {
                return new Tuple<int, int>(packID, levelID + 1);
            }
            if (packID + 1 < levelPacksConfig.NumPacks && IsPackUnlocked(packID + 1)) {
                return new Tuple<int, int>(packID + 1, 0);
            }
            return null;
        }

        public bool IsPackUnlocked(int packID) {
            return packID == 0 || packID > 0 && save.GetPack(packID).isUnlocked;
        }

        public bool IsLevelUnlocked(int packID, int levelID) {
            return IsPackUnlocked(packID) && (levelID == 0 || IsLevelCompleted(packID, levelID - 1));
        }

        public bool IsLevelCompleted(int packID, int levelID) {
            return save.GetPack(packID).GetLevel(levelID).IsCompleted;
        }

        /// <summary>
        /// False for a level that is not in the config, e.g. (-1, -1) before any level is played.
        /// </summary>
        public bool IsLevelLastInPack(Tuple<int, int> level) {
            return levelPacksConfig.GetLevel(level) != null && levelPacksConfig.GetLevel(level.first, level.second + 1) == null;
        }

        public bool IsRewardClaimed(int packID) {
            return save.GetPack(packID).isRewardClaimed;
        }

        public int NumCollectedStars(int packID, int levelID) {
            return save.GetPack(packID).GetLevel(levelID).stars;
        }

        public int NumCollectedStars(int packID) {
            int stars = 0;
            for (int i = 0; i < NumLevels(packID); i++) {
                stars += NumCollectedStars(packID, i);
            }
            return stars;
        }

        public int NumCompletedLevels(int packID) {
            int numLevels = 0;
            for (int i = 0; i < NumLevels(packID); i++) {
                if (IsLevelCompleted(packID, i)) {
                    numLevels++;
                }
            }
            return numLevels;
        }

        public int NumCompletedLevels() {
            int numLevels = 0;
            for (int i = 0; i < levelPacksConfig.NumPacks; i++) {
                numLevels += NumCompletedLevels(i);
            }
            return numLevels;
        }

        public void SetRewardClaimed(int packID) {
            save.GetPack(packID).isRewardClaimed = true;
            Save();
        }

        /// <summary>
        /// Records the stars paid out for the level and returns how many are new, e.g. 3 stars
        /// after 1 already claimed gives 2; fewer stars than claimed give 0.
        /// </summary>
        public int SetLevelRewardClaimed(int packID, int levelID, int stars) {
            LevelSave level = save.GetPack(packID).GetLevel(levelID);
            int newStars = Mathf.Max(0, stars - level.claimedStars);
            if (newStars > 0) {
                level.claimedStars = stars;
                Save();
            }
            return newStars;
        }

        public int GetLevelRewardClaimed(int packID, int levelID) {
            return save.GetPack(packID).GetLevel(levelID).claimedStars;
        }

        /// <summary>
        /// Keeps the best star count over replays.
        /// </summary>
        public void SetLevelCompleted(int packID, int levelID, int stars) {
            LevelSave level = save.GetPack(packID).GetLevel(levelID);
            level.completed = true;
            level.stars = Mathf.Max(level.stars, stars);
            Save();

            OnLevelCompleted.Dispatch(packID, levelID);
        }

        /// <summary>
        /// 0 for a pack not in the config, such as the -1 of an info view whose data is not set yet.
        /// </summary>
        private int NumLevels(int packID) {
            return packID >= 0 && packID < levelPacksConfig.NumPacks ? levelPacksConfig.GetPack(packID).NumLevels : 0;
        }

        public void UnlockPack(int packID) {
            save.GetPack(packID).isUnlocked = true;
            Save();

            OnPackUnlocked.Dispatch(packID);
            levelPackUnlocked.Dispatch(packID);
        }

    }

}
