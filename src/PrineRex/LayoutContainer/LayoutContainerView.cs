/*
 * Lowers the top edge of this RectTransform by the banner height when not full screen, and puts it
 * back to zero when full screen.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LayoutContainer
{
	public class LayoutContainerView : View
	{
		[SerializeField]
		private RectTransform mainCanvasRectTransform;

		[SerializeField]
		private float dpBannerHeight;

		private bool isFullScreen = true;

		public bool IsFullScreen => isFullScreen;

		public void SetScreenSize(bool fullScreen)
		{
			isFullScreen = fullScreen;

			if(isFullScreen)
			{
				ScreenOffset = 0;
			}
			else
			{
				ScreenOffset = -Offset;
			}
		}

		private float Offset
		{
			get
			{
				// Converts dp to pixels on a 160 dpi baseline, then pixels to canvas units. For
				// example, 50 dp at 320 dpi is 100 pixels, which is 50 units at canvas scale 2.
				float physicalPixels = dpBannerHeight * Screen.dpi / 160.0f;
				return physicalPixels / mainCanvasRectTransform.localScale.y;
			}
		}

		private float ScreenOffset
		{
			set
			{
				RectTransform rectTransform = GetComponent<RectTransform>();
				rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, value);
			}
		}
	}
}
