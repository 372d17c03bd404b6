// Stands in for Unity's Transform and RectTransform: a parent chain with local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>
        /// Private in this stub, whereas Unity exposes lossyScale as a public property.
        /// </summary>
        Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

        public Vector3 position
        {
            get
            {
                // As in Unity, a destroyed object's transform can't be read.
                if (destroyed) throw new MissingReferenceException("The Transform of " + gameObject.name + " has been destroyed but is still read.");
                return parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        /// <summary>
        /// Internal here, while Unity's TransformPoint is public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        internal void Attach(Transform p) { parentT = p; p.children.Add(this); }

        /// <summary>Keeps the world position, as Unity does.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            bool wasLive = gameObject.live;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isPrefab) Engine.roots.Add(gameObject);
            position = pos; rotation = rot;
            Engine.SetLive(gameObject, p != null ? p.gameObject.live : !gameObject.isPrefab, wasLive);
        }

        /// <summary>By name or by path ("a/b"), inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.gameObject.name == part && !c.gameObject.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    /// <summary>A UI transform: positions are screen pixels; rect is sizeDelta around the pivot.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public Vector2 offsetMin
        {
            get { return (Vector2)localPosition - Vector2.Scale(sizeDelta, pivot); }
            set { Vector2 max = offsetMax; SetEdges(value, max); }
        }
        public Vector2 offsetMax
        {
            get { return (Vector2)localPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { Vector2 min = offsetMin; SetEdges(min, value); }
        }
        void SetEdges(Vector2 min, Vector2 max)
        {
            sizeDelta = max - min;
            Vector2 p = min + Vector2.Scale(sizeDelta, pivot);
            localPosition = new Vector3(p.x, p.y, localPosition.z);
        }
    }
}
