/*
 * Long preference kept as a string, since PlayerPrefs has no long type. When the key is absent,
 * the default is turned into a string and parsed back.
 */
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public class LongPP: CustomPP<long>
	{
		public LongPP(string key, long defaultValue = 0) : base(key, defaultValue) { }
        
		public override long Value
		{
			get => long.Parse(UnityEngine.PlayerPrefs.GetString(Key, DefaultValue.ToString()));
			set => UnityEngine.PlayerPrefs.SetString(Key, value.ToString());
		}
	}
}
