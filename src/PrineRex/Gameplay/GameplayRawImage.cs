/*
 * Keeps this image the same size as the main canvas, resizing every LateUpdate so it follows any
 * canvas change made during the frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay
{
	public class GameplayRawImage : MonoBehaviour
	{
		[SerializeField]
		private RectTransform mainCanvasRectTransform;
		
		private RectTransform rectTransform;

		private RectTransform RectTransform
		{
			get
			{
				if(rectTransform == null)
				{
					rectTransform = GetComponent<RectTransform>();
				}

				return rectTransform;
			}
		}
		
		private void LateUpdate()
		{
			RectTransform.sizeDelta = mainCanvasRectTransform.rect.size;
		}
	}
}
