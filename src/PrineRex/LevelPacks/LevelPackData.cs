using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// One pack: its header (title, colour) and its levels in play order.
    /// </summary>
    [Serializable]
    public class LevelPackData {

        public string title;

        public Color color = Color.white;

        [SerializeField]
        private List<LevelConfig> levels = new List<LevelConfig>();

        public int NumLevels {
            get {
                return levels.Count;
            }
        }

        /// <summary>
        /// Sum of the configured stars of every level.
        /// </summary>
        public int TotalStars {
            get {
                int totalStars = 0;
                foreach (var level in levels) {
                    totalStars += level.stars;
                }
                return totalStars;
            }
        }

        /// <summary>
        /// Null for an ID outside the pack.
        /// </summary>
        public LevelConfig GetLevel(int levelID) {
            return levelID >= 0 && levelID < levels.Count ? levels[levelID] : null;
        }

        /// <summary>
        /// Puts a level at the ID, growing the pack with empty slots up to it.
        /// </summary>
        public void SetLevel(int levelID, LevelConfig level) {
            while (levels.Count <= levelID) {
                levels.Add(null);
            }
            levels[levelID] = level;
        }

    }

}
