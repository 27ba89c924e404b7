/*
 * Int preference read and written through PlayerPrefs; it returns the default when the key is
 * absent.
 */
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public class IntPP : CustomPP<int>
	{
		public IntPP(string key, int defaultValue = 0) : base(key, defaultValue) { }
        
		public override int Value
		{
			get => UnityEngine.PlayerPrefs.GetInt(Key, DefaultValue);
			set => UnityEngine.PlayerPrefs.SetInt(Key, value);
		}
	}
}
