using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Save data of one pack: unlock, pack reward and its levels, indexed by level ID.
    /// </summary>
    [Serializable]
    public class LevelPackSave {

        public bool isUnlocked;

        public bool isRewardClaimed;

        [SerializeField]
        private List<LevelSave> levels = new List<LevelSave>();

        /// <summary>
        /// Grows the list up to levelID, so a level never saved reads as not completed.
        /// </summary>
        public LevelSave GetLevel(int levelID) {
            for (int i = levels.Count; i <= levelID; i++) {
                levels.Add(new LevelSave());
            }
            return levels[levelID];
        }

    }

}
