/*
 * One side handle of an editor tile: Awake turns the serialized direction into a Point2D, and a
 * pointer press with any button raises Clicked with that direction.
 */
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class EditorTileConnection : MonoBehaviour, IPointerDownHandler {
    [SerializeField]
    private DirectionTetra conn;
    public Point2D connection;
    public bool on;

    public UnityEngine.Events.UnityAction<Point2D> Clicked;

    private void Awake() {
        connection = Point2D.FromDirection(conn);
    }

    public void OnPointerDown(PointerEventData eventData) {
        Clicked.Dispatch(connection);
    }
}
