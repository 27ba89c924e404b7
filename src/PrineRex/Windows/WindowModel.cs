using System.Collections.Generic;
using JetBrains.Annotations;

namespace PrineRex.Windows
{
    /// <summary>
    /// Keeps the shown windows; hiding one dispatches WindowHiddenSignal and destroys it.
    /// </summary>
    [UsedImplicitly]
    public class WindowModel
    {
        [Inject]
        private WindowShownSignal windowShown;

        [Inject]
        private WindowHiddenSignal windowHidden;

        private readonly List<Window> shownWindows = new List<Window>();

        public void Hide<T>() where T : Window
        {
            foreach (Window window in shownWindows.ToArray())
            {
                if (window is T)
                {
                    Hide(window);
                }
            }
        }

        /// <summary>
        /// A window that is not shown is left as it is.
        /// </summary>
        public void Hide(Window window)
        {
            if (shownWindows.Remove(window))
            {
                window.Hide();
                windowHidden.Dispatch(window);
            }
        }

        internal void OnShown(Window window)
        {
            shownWindows.Add(window);
            windowShown.Dispatch(window);
        }
    }
}
