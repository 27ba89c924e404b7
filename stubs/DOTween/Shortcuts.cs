// Small working replacement for DOTween (the shortcut tweens and settings used): written from its callers in this project.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease, float overshoot) where T : Tween
        {
            tween.ease = ease;
            tween.overshoot = overshoot;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        // -1 loops for ever; each loop restarts from the start values.
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(object target, float duration, Func<float> getter, Action<float> setter, float end)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = getter(), t => setter(start + (end - start) * t));
        }

        private static Tweener To(object target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = getter(), t => setter(start + (end - start) * t));
        }

        private static Tweener To(object target, float duration, Func<Color> getter, Action<Color> setter, Color end)
        {
            Color start = Color.white;
            return new Tweener(target, duration, () => start = getter(), t => setter(new Color(
                start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t, start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t)));
        }

        private static Tweener Rotate(Transform target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            Vector3 delta = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = getter();
                delta = end - start;
                // Every mode but Fast takes the plain difference end minus start, as DOTween's
                // FastBeyond360 does; DOTween's WorldAxisAdd and LocalAxisAdd modes instead add
                // endValue to the current rotation, which this stub does not do.
                if (mode == RotateMode.Fast)
                {
                    // The shortest way round on each axis.
                    delta = new Vector3(Mathf.Repeat(delta.x + 180f, 360f) - 180f, Mathf.Repeat(delta.y + 180f, 360f) - 180f, Mathf.Repeat(delta.z + 180f, 360f) - 180f);
                }
            }, t => setter(start + delta * t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.eulerAngles, v => target.eulerAngles = v, endValue, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, mode);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localPosition.y, y =>
            {
                Vector3 position = target.localPosition;
                position.y = y;
                target.localPosition = position;
            }, endValue);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition.y, y =>
            {
                Vector2 position = target.anchoredPosition;
                position.y = y;
                target.anchoredPosition = position;
            }, endValue);
        }

        public static Tweener DONormalizedPos(this ScrollRect target, Vector2 endValue, float duration)
        {
            return To(target, duration, () => (Vector3)target.normalizedPosition, v => target.normalizedPosition = v, endValue);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOColor(this Camera target, Color endValue, float duration)
        {
            return To(target, duration, () => target.backgroundColor, c => target.backgroundColor = c, endValue);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }

        // Kills the tweens made on this target (not those inside sequences); complete first jumps them to their end.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
