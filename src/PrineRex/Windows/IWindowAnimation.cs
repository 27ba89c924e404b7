/*
 * Window animation contract: Show after a delay, and Hide with a callback for when it finishes.
 */
using UnityEngine.Events;

namespace PrineRex.Windows
{
    public interface IWindowAnimation
    {
        void Show(float delay);

        void Hide(UnityAction onComplete);
    }
}
