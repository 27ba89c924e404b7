/*
 * Base for typed PlayerPrefs entries with a fixed key and a default. The implicit conversion reads
 * the stored value every time it is used, so nothing is cached.
 */
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public abstract class CustomPP<T>
	{
		public readonly string Key;
		public readonly T DefaultValue;

		protected CustomPP(string key, T defaultValue = default)
		{
			Key = key;
			DefaultValue = defaultValue;
		}

        public static implicit operator T(CustomPP<T> pref)
        {
            return pref.Value;
        }

        public abstract T Value { get; set; }
    }
}
