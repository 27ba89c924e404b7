using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Windows
{
    /// <summary>
    /// A pop-up made by WindowFactory; WindowModel keeps it while it is shown and destroys it when
    /// it is hidden.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class Window : TapView
    {
        // Set by the factory, since a window may be shown before it is injected.
        internal WindowModel windowModel;

        private IWindowAnimation windowAnimation;

        public void Show(float delay = 0f)
        {
            windowAnimation = GetAnimation();
            windowAnimation.Show(delay);
            windowModel.OnShown(this);
        }

        internal void Hide()
        {
            windowAnimation.Hide(() => Destroy(gameObject));
        }

        protected virtual IWindowAnimation GetAnimation()
        {
            return new FadeWindowAnimation(CanvasGroup);
        }

        protected CanvasGroup CanvasGroup
        {
            get { return GetComponent<CanvasGroup>(); }
        }
    }
}
