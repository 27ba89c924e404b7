using UnityEngine.Events;

namespace PrineRex.Windows
{
    /// <summary>
    /// Shows at once and hides at once.
    /// </summary>
    public class EmptyWindowAnimation : IWindowAnimation
    {
        public void Show(float delay)
        {
        }

        public void Hide(UnityAction onComplete)
        {
            onComplete();
        }
    }
}
