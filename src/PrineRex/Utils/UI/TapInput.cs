using UnityEngine.EventSystems;

namespace PrineRex.Utils.UI
{
    /// <summary>
    /// Switches the event system, so that no tap reaches the UI while it is off.
    /// </summary>
    public static class TapInput
    {
        public static bool Enabled
        {
            get { return EventSystem.current == null || EventSystem.current.enabled; }
            set
            {
                if (EventSystem.current != null)
                {
                    EventSystem.current.enabled = value;
                }
            }
        }
    }
}
