// Stand-in for Unity's Transform: parent and children, local and world position, rotation and scale.
// Setting parent keeps the local values (nothing is drawn, so no world position needs keeping).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, false); }
        }
        public void SetParent(Transform p) { SetParent(p, false); }
        /// <summary>
        /// The worldPositionStays argument is ignored here. In Unity, true (also what the parent
        /// setter and the one-argument overload use) changes the local values so that world
        /// position, rotation and scale stay the same.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent)) return;
            GameObject go = gameObject;
            bool before = go.activeInHierarchy;
            if (!ReferenceEquals(_parent, null)) _parent.children.Remove(this);
            _parent = p;
            if (!ReferenceEquals(p, null)) p.children.Add(this);
            bool after = go.activeInHierarchy;
            if (!go.isAsset && before != after) Engine.ActivityChanged(go, after);
        }
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
        public void SetAsLastSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Add(this); } }
        public void SetAsFirstSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Insert(0, this); } }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null)
                {
                    if (!t.gameObject.isPlaceholder) return null;
                    next = Placeholders.Child(t.gameObject, part).transform;
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public Vector3 lossyScale
        {
            get { Vector3 s = localScale; return _parent == null ? s : Vector3.Scale(_parent.lossyScale, s); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return _parent == null ? w : _parent.TransformPoint(w);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = _parent == null ? p : _parent.InverseTransformPoint(p);
            l = Quaternion.Inverse(localRotation) * (l - localPosition);
            return new Vector3(localScale.x == 0 ? 0 : l.x / localScale.x, localScale.y == 0 ? 0 : l.y / localScale.y, localScale.z == 0 ? 0 : l.z / localScale.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        /// <summary>
        /// These two overloads add the offset to localPosition as given. In Unity they move the
        /// object along its own rotated axes (Space.Self).
        /// </summary>
        public void Translate(Vector3 t) { localPosition += t; }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public void Translate(Vector3 t, Space relativeTo) { if (relativeTo == Space.World) position += t; else localPosition += localRotation * t; }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 euler, Space relativeTo) { if (relativeTo == Space.World) rotation = Quaternion.Euler(euler) * rotation; else Rotate(euler); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which turns the transform so its forward axis
        /// points at the target.
        /// </summary>
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 worldPosition) { }
    }

    public enum Space { World, Self }
}
