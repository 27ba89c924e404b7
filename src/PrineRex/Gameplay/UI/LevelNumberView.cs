/*
 * Label view that writes a level name into the Text component required on its object.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay.UI
{
	[RequireComponent(typeof(Text))]
	public class LevelNumberView : TapView
	{
		public void SetLevelName(string levelName)
		{
			GetComponent<Text>().text = levelName;
		}
	}
}
