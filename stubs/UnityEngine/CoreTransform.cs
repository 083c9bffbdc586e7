// Stand-in for the Unity engine: Transform hierarchy and RectTransform (every object here carries a RectTransform).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> kids = new List<Transform>();
        Transform pa;
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => pa == null ? lp : pa.TransformPoint(lp);
            set => lp = pa == null ? value : pa.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => pa == null ? lr : pa.rotation * lr;
            set => lr = pa == null ? value : Quaternion.Inverse(pa.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => pa == null ? ls : Vector3.Scale(pa.lossyScale, ls);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }

        public Vector3 TransformPoint(Vector3 p) { var w = lp + lr * Vector3.Scale(ls, p); return pa == null ? w : pa.TransformPoint(w); }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(lr) * ((pa == null ? p : pa.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(l.x, ls.x), Div(l.y, ls.y), Div(l.z, ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);
        public Vector3 InverseTransformVector(Vector3 v) => InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(Vector3 translation, Transform relativeTo) => position += relativeTo == null ? translation : relativeTo.TransformDirection(translation);
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

        // hierarchy
        public Transform parent { get => pa; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.pa != null) t = t.pa; return t; } }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        /// <summary>
        /// A plain stored flag here that moving, rotating or scaling never sets, unlike Unity,
        /// which sets it to true when the transform changes.
        /// </summary>
        public bool hasChanged { get; set; }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == pa) return;
            Vector3 wp = position, sc = lossyScale; Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = pa == null ? Vector3.one : pa.lossyScale;
                ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
            }
            if (was != go.activeInHierarchy) Engine.RefreshTree(go);
        }
        internal void SetParentRaw(Transform p)
        {
            if (pa != null) pa.kids.Remove(this); else Engine.roots.Remove(go);
            pa = p;
            if (p != null) p.kids.Add(this); else if (!go.prefab) Engine.roots.Add(go);
        }
        public int GetSiblingIndex() => pa != null ? pa.kids.IndexOf(this) : Engine.roots.IndexOf(go);
        public void SetSiblingIndex(int index)
        {
            if (pa == null) { Engine.roots.Remove(go); Engine.roots.Insert(System.Math.Max(0, System.Math.Min(index, Engine.roots.Count)), go); return; }
            pa.kids.Remove(this); pa.kids.Insert(System.Math.Max(0, System.Math.Min(index, pa.kids.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part == "") continue;
                t = part == ".." ? t.pa : t.kids.FirstOrDefault(k => k.go.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.pa) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (var k in kids.ToArray()) k.SetParent(null); }
        public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
        internal void CopyLocal(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
        internal RectTransform() { }
        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 Size { get { var pr = ParentRect; return new Vector2(sizeDelta.x + pr.width * (anchorMax.x - anchorMin.x), sizeDelta.y + pr.height * (anchorMax.y - anchorMin.y)); } }
        public Rect rect { get { var s = Size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
        Vector2 AnchorRef
        {
            get
            {
                var pr = ParentRect;
                return new Vector2(pr.x + pr.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x), pr.y + pr.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
            }
        }
        public Vector2 anchoredPosition
        {
            get { var a = AnchorRef; var l = localPosition; return new Vector2(l.x - a.x, l.y - a.y); }
            set { var a = AnchorRef; localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { var a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }
        public Vector2 offsetMin
        {
            get { var a = anchoredPosition; return new Vector2(a.x - sizeDelta.x * pivot.x, a.y - sizeDelta.y * pivot.y); }
            set { var d = value - offsetMin; sizeDelta = new Vector2(sizeDelta.x - d.x, sizeDelta.y - d.y); anchoredPosition += new Vector2(d.x * (1 - pivot.x), d.y * (1 - pivot.y)); }
        }
        public Vector2 offsetMax
        {
            get { var a = anchoredPosition; return new Vector2(a.x + sizeDelta.x * (1 - pivot.x), a.y + sizeDelta.y * (1 - pivot.y)); }
            set { var d = value - offsetMax; sizeDelta = new Vector2(sizeDelta.x + d.x, sizeDelta.y + d.y); anchoredPosition += new Vector2(d.x * pivot.x, d.y * pivot.y); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var pr = ParentRect;
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size - pr.width * (anchorMax.x - anchorMin.x), sizeDelta.y);
            else sizeDelta = new Vector2(sizeDelta.x, size - pr.height * (anchorMax.y - anchorMin.y));
        }
        /// <summary>
        /// There is no length check, so an array with fewer than four elements throws
        /// IndexOutOfRangeException, unlike Unity, which logs an error and returns.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.x, r.y, 0)); corners[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0));
            corners[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0)); corners[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0));
        }
    }
}
