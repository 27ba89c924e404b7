using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Localization
{
    /// <summary>
    /// The game's strings by key, loaded from Resources/Localization.
    /// </summary>
    public class LocalizationTable : ScriptableObject
    {
        public List<Entry> entries = new List<Entry>();

        [Serializable]
        public class Entry
        {
            public string key;
            public string value;
        }
    }
}
