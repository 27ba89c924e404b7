/*
 * Serialized asset that keeps level packs in list order, so a pack's ID is its index. It answers
 * the pack count, a pack by ID, and a level looked up either by pack and level ID or by a pair
 * whose first part is the pack.
 */
using System.Collections.Generic;
using PrineRex.Config;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.LevelPacks {

    [CreateAssetMenu(fileName = "LevelPacksConfig", menuName = "PrineRex/LevelPacksConfig")]
    public class LevelPacksConfig : AbstractConfig {

        [SerializeField]
        private List<LevelPackData> levelPacks = new List<LevelPackData>();

        public int NumPacks {
            get {
                return levelPacks.Count;
            }
        }

        public LevelPackData GetPack(int packID) {
            // This has no bounds check, so an ID below zero or at NumPacks or above throws, unlike
            // GetLevel.
            return levelPacks[packID];
        }

        /// <summary>
        /// Null for a pack or level that is not there.
        /// </summary>
        public LevelConfig GetLevel(int packID, int levelID) {
            return packID >= 0 && packID < levelPacks.Count ? levelPacks[packID].GetLevel(levelID) : null;
        }

        public LevelConfig GetLevel(Tuple<int, int> level) {
            return GetLevel(level.first, level.second);
        }

    }

}
