/*
 * Serialized cross-promo state. It holds the names of clicked games, kept without duplicates, and
 * showDay, the day of year of the last interstitial. Names match by exact string equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    [Serializable]
    public class CrossPromoSave
    {
        [SerializeField] private List<string> clickedGameNames = new List<string>();
        public int showDay;
        
        public void SetClicked(string gameName)
        {
            if (IsClicked(gameName))
            {
                return;
            }
            clickedGameNames.Add(gameName);
        }

        public bool IsClicked(string gameName) => clickedGameNames.Any(g => g == gameName);
    }
}
