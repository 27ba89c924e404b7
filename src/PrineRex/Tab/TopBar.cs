/*
 * Slides the top bar in or out with a 0.4s OutBack tween on its anchored Y.
 */
using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Tab
{
    public class TopBar : TapView
    {
        public void SetVisible(bool visible)
        {
            // Killing running tweens lets a new call reverse one still in progress. Hidden means
            // an anchored Y of 1000.
            GetComponent<RectTransform>().DOKill();
            GetComponent<RectTransform>().DOAnchorPosY(visible ? 0f : 1000f, 0.4f).SetEase(Ease.OutBack);
        }
    }
}
