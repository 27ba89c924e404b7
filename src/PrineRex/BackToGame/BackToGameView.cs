/*
 * Slides and fades the back-to-game panel with DOTween. Show brings it back to its resting Y. Hide
 * drops it 300 units below that and fades it out. Passing animate false makes both instant.
 * Interactivity switches at once rather than when the tweens end.
 */
using DG.Tweening;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;


namespace PrineRex.BackToGame
{
    [RequireComponent(typeof(CanvasGroup))]
    public class BackToGameView : TapView
    {
        private const float DURATION = 0.25f;
        private float startY;
        private bool cached;


        public void Show(bool animate = true)
        {
            // The resting Y is read only on the first call, because later reads would return
            // wherever Hide left the panel.
            TryCacheStartY();
            float duration = animate ? DURATION : 0f;
            RectTransform.DOAnchorPosY(startY, duration).SetEase(Ease.OutBack, 3f);
            CanvasGroup.DOFade(1f, 0.5f * duration);

            CanvasGroup.interactable = true;
            CanvasGroup.blocksRaycasts = true;
        }


        public void Hide(bool animate = true)
        {
            TryCacheStartY();
			float duration = animate ? DURATION : 0f;
            RectTransform.DOAnchorPosY(startY - 300f, duration).SetEase(Ease.InBack, 3f);
            // With DURATION at 0.25, the fade waits 0.125 s and then takes 0.125 s, so the panel
            // has mostly slid away before it turns transparent.
            CanvasGroup.DOFade(0f, 0.5f * duration).SetDelay(0.5f * duration);

            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;
        }


        private CanvasGroup CanvasGroup
        {
            get { return GetComponent<CanvasGroup>(); }
        }

        private RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }


        private void TryCacheStartY()
        {
            if(cached)
            {
                return;
            }

            startY = RectTransform.anchoredPosition.y;
            cached = true;
        }
    }
}
