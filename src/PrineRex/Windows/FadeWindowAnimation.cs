using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Windows
{
    /// <summary>
    /// Fades the group in after the delay, and out before the window goes.
    /// </summary>
    public class FadeWindowAnimation : IWindowAnimation
    {
        private const float DURATION = 0.3f;

        private readonly CanvasGroup canvasGroup;

        public FadeWindowAnimation(CanvasGroup canvasGroup)
        {
            this.canvasGroup = canvasGroup;
        }

        public void Show(float delay)
        {
            canvasGroup.alpha = 0f;
            canvasGroup.DOFade(1f, DURATION).SetDelay(delay);
        }

        public void Hide(UnityAction onComplete)
        {
            // Taps fall through a window that is going.
            canvasGroup.blocksRaycasts = false;
            canvasGroup.DOKill();
            canvasGroup.DOFade(0f, DURATION).OnComplete(onComplete.Invoke);
        }
    }
}
