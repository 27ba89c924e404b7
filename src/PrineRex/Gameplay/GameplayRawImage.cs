using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay
{
	public class GameplayRawImage : MonoBehaviour
	{
		[SerializeField]
		private RectTransform mainCanvasRectTransform;
		
		private RectTransform mineRectTransform;

		private RectTransform mRectTransform
		{
			get
			{
				if(mineRectTransform == null)
				{
					mineRectTransform = GetComponent<RectTransform>();
				}

				return mineRectTransform;
			}
		}
		
		/// <summary>
		/// Runs every frame so the image keeps the canvas size after resolution or orientation
		/// changes.
		/// </summary>
		private void LateUpdate()
		{
			mRectTransform.sizeDelta = mainCanvasRectTransform.rect.size;
		}
	}
}
