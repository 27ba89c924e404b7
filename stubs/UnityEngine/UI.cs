// Stand-in for the Unity engine's UI (UnityEngine.UI, Canvas, CanvasGroup): components that hold the values the code sets and reads; nothing draws.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1;
        internal override void Added() { if (go.transform is RectTransform r) r.sizeDelta = new Vector2(Screen.width, Screen.height); }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class CanvasRenderer : Component
    {
        // Drawing order within the root canvas: the hierarchy order of the canvas renderers under it.
        public int absoluteDepth => System.Array.IndexOf(transform.root.GetComponentsInChildren<CanvasRenderer>(true), this);
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 normalizedPosition { get; set; } = new Vector2(0, 1);
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
}
