// Stand-in for the Unity engine's Transform and RectTransform: a parent/child hierarchy with local values and world = parent ∘ local.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal virtual void CopyFrom(Transform t) { lp = t.lp; lr = t.lr; ls = t.ls; }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position { get => parentT == null ? lp : parentT.TransformPoint(lp); set => lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
        public Quaternion rotation { get => parentT == null ? lr : parentT.rotation * lr; set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        public Vector3 TransformPoint(Vector3 p) { var v = lp + lr * Vector3.Scale(ls, p); return parentT == null ? v : parentT.TransformPoint(v); }
        public Vector3 InverseTransformPoint(Vector3 p) { var v = parentT == null ? p : parentT.InverseTransformPoint(p); return Div(Quaternion.Inverse(lr) * (v - lp), ls); }

        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p == null ? ws : Div(ws, p.lossyScale);
            }
            Runtime.Refresh(go);
        }

        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            var list = parentT.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.go.objName == part);
                if (t == null) return null;
            }
            return t;
        }

    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }

        Rect ParentRect => parentT is RectTransform p ? p.rect : Rect.zero;
        Vector2 AnchorRef
        {
            get
            {
                var pr = ParentRect;
                var a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
                return pr.min + Vector2.Scale(a, pr.size);
            }
        }

        public Rect rect
        {
            get
            {
                var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentRect.size);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorRef;
            set { var r = AnchorRef; localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                var change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += Vector2.Scale(change, pivot);
            }
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }
}
