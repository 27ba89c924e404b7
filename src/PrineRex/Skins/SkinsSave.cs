/*
 * Serializable record of unlocked skin ids and of the active skin id per category. The active list
 * grows on demand, padding missing categories with "default", so reads and writes by category
 * index never need a pre-sized list.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace PrineRex.Skins
{
    [UsedImplicitly]
    [Serializable]
    public class SkinsSave
    {
        [SerializeField]
        private List<string> unlockedSkins = new List<string>();

        [SerializeField]
        private List<string> activeSkins = new List<string>();

        public bool IsSkinUnlocked(string skinID)
        {
            foreach (string unlocked in unlockedSkins)
            {
                if (unlocked == skinID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An id that is already unlocked returns false and leaves the list unchanged, so
        /// duplicates never enter.
        /// </summary>
        public bool UnlockSkin(string skinID)
        {
            if (IsSkinUnlocked(skinID))
            {
                return false;
            }
            unlockedSkins.Add(skinID);
            return true;
        }

        public string GetActiveSkin(int categoryIndex)
        {
            // Pads up to the requested index: with one entry and categoryIndex 3, entries 1, 2 and
            // 3 become "default" before the read.
            for (int i = activeSkins.Count; i <= categoryIndex; i++)
            {
                activeSkins.Add("default");
            }
            return activeSkins[categoryIndex];
        }

        /// <summary>
        /// Adds expectedSize defaults only when the list is empty; a partly filled list is returned
        /// as is, even if it is shorter.
        /// </summary>
        public List<string> GetActiveSkins(int expectedSize)
        {
            if (activeSkins.Count == 0)
            {
                for (int i = 0; i < expectedSize; i++)
                {
                    activeSkins.Add("default");
                }
            }
            return activeSkins;
        }

        public void SetActiveSkin(int categoryIndex, string skinID)
        {
            GetActiveSkin(categoryIndex);
            activeSkins[categoryIndex] = skinID;
        }
    }
}
