/*
 * Fades the camera background to a given color, or back to the color it had at Awake, using
 * DOTween.
 */
using DG.Tweening;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.Gameplay
{
	[RequireComponent(typeof(Camera))]
	public class FrameworkCamera : TapView
	{
		private Color startColor;

		protected override void Awake()
		{
			// Stored before base.Awake runs, so AnimateToDefault always has a color to return to.
			startColor = GetComponent<Camera>().backgroundColor;
			base.Awake();
		}

		public void AnimateToDefault(bool animate = true)
		{
			AnimateToColor(startColor, animate);
		}

		public void AnimateToColor(Color color, bool animate = true)
		{
			// Killing the running tween first lets the latest target win instead of two fades
			// overlapping.
			GetComponent<Camera>().DOKill();

			GetComponent<Camera>().DOColor(color, animate ? 0.2f : 0f);
		}
	}
}
