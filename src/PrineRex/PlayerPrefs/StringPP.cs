/*
 * String preference read and written through PlayerPrefs; its default is null unless one is given.
 */
using System;
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public class StringPP : CustomPP<String>
	{
		public StringPP(string key, String defaultValue = null) : base(key, defaultValue) { }
        
		public override String Value
		{
			get => UnityEngine.PlayerPrefs.GetString(Key, DefaultValue);
			set => UnityEngine.PlayerPrefs.SetString(Key, value);
		}
	}
}
