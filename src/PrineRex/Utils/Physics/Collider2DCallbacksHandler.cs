using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace PrineRex.Utils.Physics
{
    /// <summary>
    /// Sits beside a 2D collider and hands a pointer-down on it to whoever listens.
    /// </summary>
    public class Collider2DCallbacksHandler : MonoBehaviour, IPointerDownHandler
    {
        public UnityAction<PointerEventData> PointerDown;

        public void OnPointerDown(PointerEventData eventData)
        {
            PointerDown.Dispatch(eventData);
        }
    }
}
