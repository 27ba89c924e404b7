/*
 * Loads the Localization table from Resources once, when the model is constructed, into a map from
 * key to string. All lookups are answered from that map.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace PrineRex.Localization
{
    [UsedImplicitly]
    public class LocalizationModel
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public LocalizationModel()
        {
            foreach (LocalizationTable.Entry entry in Resources.Load<LocalizationTable>("Localization").entries)
            {
                // Assignment by indexer, not Add, so a key listed twice keeps its last value
                // instead of throwing.
                strings[entry.key] = entry.value;
            }
        }

        /// <summary>
        /// A key missing from the table comes back as it is.
        /// </summary>
        public string GetString(string key)
        {
            string value;
            return strings.TryGetValue(key, out value) ? value : key;
        }
    }
}
