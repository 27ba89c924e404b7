/*
 * Base for pulsing notification badges. Activate scales the badge to 1 at once, and Deactivate
 * scales it to 0 after the subclass's HideDelay. IsActive turns true on Activate but false only
 * once the hide tween finishes. Meanwhile Update keeps ping-ponging the ctaTarget color toward the
 * CTA color.
 */
using DG.Tweening;
using PrineRex.Strange;
using PrineRex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.TabNotifications
{
    public abstract class AbstractUINotification : TapView
    {
        [Inject]
        protected UIColorConfig uiColorConfig;

        [SerializeField] private Graphic ctaTarget;

        protected RectTransform rectTransform;

        private Color baseColor;

        private bool active;

        /// <summary>
        /// Starts true so that the Deactivate call in Awake goes through and hides the badge.
        /// </summary>
        private bool showing = true;

        protected abstract float HideDelay { get; }

        protected override void Awake()
        {
            baseColor = ctaTarget.color;
            rectTransform = GetComponent<RectTransform>();
            base.Awake();

            Deactivate(); //Hide at start
        }

        protected virtual void Update()
        {
            // PingPong on twice the unscaled time moves from the base color to the CTA color in
            // 0.5s and back in 0.5s, ignoring timeScale.
            ctaTarget.color = Color.Lerp(baseColor, uiColorConfig.cta1Color, Mathf.PingPong(Time.realtimeSinceStartup * 2f, 1f));
        }

        public bool IsActive
        {
            get { return active; }
        }

        protected void Activate()
        {
            if (showing) return;

            // Killing a pending hide tween also drops its OnComplete, so a later Activate is never
            // undone by the old hide clearing active.
            transform.DOKill();
            transform.DOScale(1f, 0.1f);

            showing = true;
            active = true;
        }

        protected void Deactivate()
        {
            if (!showing) return;

            transform.DOKill();
            // For example, with a HideDelay of 1, IsActive stays true for about 1.1s after this
            // call.
            transform.DOScale(0f, 0.1f).SetDelay(HideDelay).OnComplete(SetActiveFalse);

            showing = false;
        }

        private void SetActiveFalse()
        {
            active = false;
        }
    }
}
