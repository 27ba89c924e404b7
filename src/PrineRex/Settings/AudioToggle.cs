/*
 * Button view that passes its on/off state to a serialized TapToggle for display.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Settings
{
	public class AudioToggle : TapButton
	{
		[SerializeField]
		private TapToggle toggle;

		public void SetActive(bool active)
		{
			toggle.SetActive(active);
		}
	}
}
