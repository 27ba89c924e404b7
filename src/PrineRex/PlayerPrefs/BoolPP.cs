/*
 * Boolean preference stored as an int, 1 for true and 0 for false; reading treats any positive
 * stored int as true.
 */
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
    public class BoolPP : CustomPP<bool>
    {
        public BoolPP(string key, bool defaultValue = false) : base(key, defaultValue) { }

        public override bool Value
        {
            get => UnityEngine.PlayerPrefs.GetInt(Key, DefaultValue ? 1 : 0) > 0;
            set => UnityEngine.PlayerPrefs.SetInt(Key, value ? 1 : 0);
        }
    }
}
