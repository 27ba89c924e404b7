using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Save data of every pack, indexed by pack ID.
    /// </summary>
    [Serializable]
    public class LevelPacksSave {

        [SerializeField]
        private List<LevelPackSave> packs = new List<LevelPackSave>();

        public int NumPacks {
            get {
                return packs.Count;
            }
        }

        /// <summary>
        /// Grows the list up to packID, so a pack never saved reads as locked and unplayed.
        /// </summary>
        public LevelPackSave GetPack(int packID) {
            for (int i = packs.Count; i <= packID; i++) {
                packs.Add(new LevelPackSave());
            }
            return packs[packID];
        }

    }

}
