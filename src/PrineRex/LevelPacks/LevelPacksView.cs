/*
 * Parents the pack buttons into the scroll content and animates the scroll position to a
 * normalized target.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Utils.Extensions;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks {

    [RequireComponent(typeof(ScrollRect))]
    public class LevelPacksView : TapView {

        [SerializeField]
        private Transform container;

        public void SetButtons(IEnumerable<LevelPackButton> buttons) {
            foreach (var button in buttons) {
                button.transform.SetParent(container);
                button.transform.localScale = Vector3.one;
                // Each button is moved to the front of the container, so sibling order ends up the
                // reverse of enumeration order; for example, buttons A, B, C end as C, B, A.
                button.transform.SetSiblingIndex(0);
            }

            GetComponent<ScrollRect>().enabled = true;
        }

        public void SetScrollPosition(float normalizedPosition) {
            normalizedPosition = Mathf.Clamp01(normalizedPosition);
            float currentNormalizedPosition = Mathf.Clamp01(ScrollRect.normalizedPosition.y);

            float distance = Mathf.Abs(currentNormalizedPosition - normalizedPosition);
            // The tween lasts 0.3 s plus 0.4 s per unit of normalized distance, so scrolling from
            // 0 to 1 takes 0.7 s. Moves of 0.01 or less are set directly without a tween.
            float duration = distance * 0.4f + 0.3f;

            ScrollRect.DOKill();
            if (distance > 0.01f) {
                ScrollRect.DONormalizedPos(Vector2.one * normalizedPosition, duration).SetEase(Ease.OutBack);
            } else {
                ScrollRect.normalizedPosition = Vector2.one * normalizedPosition;
            }
        }

        private ScrollRect ScrollRect {
            get {
                return GetComponent<ScrollRect>();
            }
        }

    }

}
