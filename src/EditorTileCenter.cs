/*
 * Turns a pointer press on a tile's centre into one of three events by mouse button: left raises
 * Rotate, right raises ChangeType and middle raises Refresh. EditorTile subscribes to all three in
 * its Start.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EditorTileCenter : MonoBehaviour, IPointerDownHandler {
    public UnityEngine.Events.UnityAction Rotate;
    public UnityEngine.Events.UnityAction ChangeType;
    public UnityEngine.Events.UnityAction Refresh;

    public void OnPointerDown(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            Rotate.Dispatch();
        } else if (eventData.button == PointerEventData.InputButton.Right) {
            ChangeType.Dispatch();
        } else if (eventData.button == PointerEventData.InputButton.Middle) {
            Refresh.Dispatch();
        }
    }
}
