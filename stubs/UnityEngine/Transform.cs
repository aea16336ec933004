// Stand-in for UnityEngine.Transform and RectTransform: the parent/child tree with local and world
// position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 localPositionValue;
        [SerializeField] internal Quaternion localRotationValue = Quaternion.identity;
        [SerializeField] internal Vector3 localScaleValue = Vector3.one;
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        internal void CopyFrom(Transform t)
        {
            localPositionValue = t.localPositionValue;
            localRotationValue = t.localRotationValue;
            localScaleValue = t.localScaleValue;
            parentValue = t.parentValue;
            children.AddRange(t.children);
            if (parentValue != null) parentValue.children[parentValue.children.IndexOf(t)] = this;
            foreach (Transform c in children) c.parentValue = this;
        }

        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
        public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
        public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
        /// UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScaleValue = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.ParentChanged(gameObject, wasActive);
        }

        public void Translate(Vector3 v) { position += rotation * v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
        public void SetSiblingIndex(int i) { if (parentValue != null) { parentValue.children.Remove(this); parentValue.children.Insert(i, this); } }
        public void SetAsLastSibling() { if (parentValue != null) SetSiblingIndex(parentValue.children.Count - 1); }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 _sizeDelta = new Vector2(100, 100);

        // Anchors sit on the parent's centre, so the anchored position is the local position.
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size { get { return new Vector2(width, height); } }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
        /// <summary>
        /// Both edges count as inside here; Unity's Rect.Contains excludes the maximum x and y
        /// edges.
        /// </summary>
        public bool Contains(Vector2 p) { return p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height; }
    }
}
