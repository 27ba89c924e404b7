using System;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Save data of one level: completion, best stars and the stars already paid out.
    /// </summary>
    [Serializable]
    public class LevelSave {

        public bool completed;

        public int stars;

        public int claimedStars;

        public bool IsCompleted {
            get {
                return completed;
            }
        }

    }

}
