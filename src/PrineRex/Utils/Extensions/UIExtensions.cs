using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Utils.Extensions
{
    public static class UIExtensions
    {
        public static void SetAlpha(this Image image, float alpha)
        {
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }

        public static Canvas GetParentCanvas(this RectTransform rectTransform)
        {
            return rectTransform.GetComponentInParent<Canvas>();
        }

        /// <summary>
        /// The rect's corners in world space, as a Rect.
        /// </summary>
        public static Rect GetWorldRect(this RectTransform rectTransform)
        {
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            return new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
        }

        /// <summary>
        /// Whether the rect overlaps the screen; world space is screen space on an overlay canvas.
        /// </summary>
        public static bool IsVisible(this RectTransform rectTransform)
        {
            return rectTransform.gameObject.activeInHierarchy && new Rect(0f, 0f, Screen.width, Screen.height).Overlaps(rectTransform.GetWorldRect());
        }
    }
}
