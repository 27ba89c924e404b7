/*
 * Float preference read with GetFloat, which falls back to the default when the key is absent.
 */
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public class FloatPP : CustomPP<float>
	{
		public FloatPP(string key, float defaultValue = 0.0f) : base(key, defaultValue) { }
        
		public override float Value
		{
			get => UnityEngine.PlayerPrefs.GetFloat(Key, DefaultValue);
			set => UnityEngine.PlayerPrefs.SetFloat(Key, value);
		}
	}
}
