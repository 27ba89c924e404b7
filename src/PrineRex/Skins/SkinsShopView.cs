/*
 * The scrolling shop container: it parents category views and moves the scroll rect, either at
 * once or with an overshooting tween.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Skins
{
	public class SkinsShopView : TapView
	{
        [SerializeField]
        private Transform container;

        [SerializeField]
        private ScrollRect scrollRect;

        public void SetCategories(IEnumerable<SkinsCategoryView> views)
        {
            foreach (var view in views)
            {
                view.transform.SetParent(container);
                view.transform.localScale = Vector3.one;
            }
            // A zero-delay Invoke runs the jump to the bottom on a later frame, after layout has
            // had a chance to size the new children.
            Invoke("ScrollToBottom", 0f);
        }

        private void ScrollToBottom()
        {
            SetScrollPosition(0f, false);
        }

        public void SetScrollPosition(float normalizedPosition, bool animate = true)
        {
            normalizedPosition = Mathf.Clamp01(normalizedPosition);
            float oldPosition = Mathf.Clamp01(scrollRect.normalizedPosition.y);
            float distance = Mathf.Abs(oldPosition - normalizedPosition);
            // Duration grows with distance: a full scroll from 0 to 1 takes 0.7 seconds, and a
            // half scroll takes 0.5.
            float duration = distance * 0.4f + 0.3f;
            // Moves of 0.01 or less, or calls with animate off, set the position directly; an
            // animated move first kills any running tween.
            if (animate && distance > 0.01f)
            {
                scrollRect.DOKill();
                scrollRect.DONormalizedPos(normalizedPosition * Vector2.one, duration).SetEase(Ease.OutBack);
            }
            else
            {
                scrollRect.normalizedPosition = normalizedPosition * Vector2.one;
            }
        }
    }
}
