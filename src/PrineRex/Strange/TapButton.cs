/*
 * Base tappable view. A press shrinks the target, a release bounces it back unless the pointer was
 * dragging, and a click dispatches OnClick while interactable. Interactability lives on the
 * required CanvasGroup, which also dims the button to half alpha when off. An optional graphic
 * pulses toward the highlight color while cta is set.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using PrineRex.UI;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PrineRex.Strange
{
    [RequireComponent(typeof(CanvasGroup))]
    public class TapButton : View, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [Inject]
        protected UIColorConfig colorConfig;

        [Range(0f, 1f)]
        [SerializeField]
        private float animationStrength = 0.2f;

        [SerializeField]
        private Transform animationTarget;

        public bool cta;

        [SerializeField]
        private Graphic ctaTarget;

        public UnityAction OnClick;

        private Color baseColor;

        /// <summary>
        /// Falls back to animating its own transform, and captures the graphic's starting color as
        /// the rest color the pulse returns to.
        /// </summary>
        protected override void Awake()
        {
            if (animationTarget == null)
            {
                animationTarget = transform;
            }
            if (ctaTarget != null)
            {
                baseColor = ctaTarget.color;
            }
            base.Awake();
        }

        private void Update()
        {
            if (ctaTarget != null)
            {
                if (cta && Interactable)
                {
                    // PingPong over doubled time swings the blend from 0 to 1 and back each
                    // second.
                    ctaTarget.color = Color.Lerp(baseColor, colorConfig.cta1Color, Mathf.PingPong(Time.realtimeSinceStartup * 2f, 1f));
                }
                else
                {
                    ctaTarget.color = baseColor;
                }
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (!Interactable)
            {
                return;
            }

            // Kills any running scale tween first so a new press never fights an unfinished
            // bounce.
            animationTarget.DOKill();
            animationTarget.DOScale(1f - animationStrength, 0.05f);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (!Interactable)
            {
                return;
            }

            animationTarget.DOKill();
            // A drag release eases back to full size without a bounce; a tap overshoots by the
            // same strength over 0.1 s and settles in 0.05 s.
            if (eventData.dragging)
            {
                animationTarget.DOScale(1f, 0.1f);
            }
            else
            {
                DOTween.Sequence().Append(animationTarget.DOScale(1f + animationStrength, 0.1f)).Append(animationTarget.DOScale(1f, 0.05f));
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable)
            {
                OnClick.Dispatch();
            }
        }

        protected CanvasGroup CanvasGroup
        {
            get
            {
                if (canvasGroup == null)
                {
                    canvasGroup = GetComponent<CanvasGroup>();
                }
                return canvasGroup;
            }
        }
        private CanvasGroup canvasGroup;

        public virtual bool Interactable
        {
            // Without a CanvasGroup the button counts as interactable and the setter does nothing.
            get { return CanvasGroup != null ? canvasGroup.interactable : true; }
            set
            {
                if (CanvasGroup != null)
                {
                    canvasGroup.alpha = value ? 1f : 0.5f;
                    canvasGroup.interactable = value;
                }
            }
        }
    }
}
