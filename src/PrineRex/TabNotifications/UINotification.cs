/*
 * Item badge that follows an outside SetActive flag and is listed with TabNotification while
 * enabled. Every 0.5s a coroutine checks whether the badge is on screen under an enabled canvas.
 * If it becomes visible while active, it fires OnVisible and, unless persistent, hides itself. A
 * persistent badge hides at once when turned off, and others hide one second later.
 */
using System.Collections;
using PrineRex.Tab;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.TabNotifications
{
    public class UINotification : AbstractUINotification
    {
        [SerializeField]
        private bool persistent;//This notification won't hide automatically

        /// <summary>
        /// Kept separate from the base IsActive. This holds the last value passed to SetActive and
        /// is used only to detect changes.
        /// </summary>
        private bool isActive; //Managed outside
        private bool isVisible;//Managed internal

        public UnityAction OnVisible;//Dispatched when notification gets visible

        private Canvas parentCanvas;
        private bool initialized;
        private Tab.TabType tabType = Tab.TabType.Gameplay; //Default to Gameplay

        private void OnEnable()
        {
            StartCoroutine(CheckRendererVisible());

            TabNotification.AddUINotification(this);
        }

        private void OnDisable()
        {
            StopAllCoroutines();

            TabNotification.RemoveUINotification(this);
        }

        private IEnumerator CheckRendererVisible()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);

                // Visibility is sampled only every 0.5s, so OnVisible can fire up to half a second
                // after the badge appears.
                if (rectTransform.IsVisible() && ParentCanvas != null && ParentCanvas.isActiveAndEnabled)
                {
                    // OnVisible fires on the change from not visible to visible, not on every
                    // check.
                    if (IsActive && !isVisible) OnVisible.Dispatch();
                    isVisible = true;
                    // After this auto-hide, isActive stays true, so repeated SetActive(true) calls
                    // leave the badge hidden until a SetActive(false) comes first.
                    if (!persistent) Deactivate();
                }
                else
                {
                    isVisible = false;
                }
            }
        }

        public void SetActive(bool active)
        {
            if (isActive && !active)
            {
                Deactivate();
            }

            if (!isActive && active)
            {
                Activate();
            }

            isActive = active;
        }

        private Canvas ParentCanvas
        {
            get
            {
                if (parentCanvas == null)
                {
                    // The canvas lookup is cached after the first non-null result.
                    parentCanvas = rectTransform.GetParentCanvas();
                }

                return parentCanvas;
            }
        }

        public Tab.TabType TabType
        {
            get
            {
                if (!initialized)
                {
                    initialized = true;
                    // The tab is looked up once, from the parent TabView, on first read.
                    tabType = GetComponentInParent<Tab.TabView>().tabType;
                }
                return tabType;
            }
        }

        protected override float HideDelay
        {
            get { return persistent ? 0f : 1f; }
        }
    }
}
