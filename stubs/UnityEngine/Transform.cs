// Stand-in for the Unity engine (UnityEngine): Transform, the parent/children tree with stored positions and scales.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        // World position: the parent's position plus the local one (rotation and scale are not applied).
        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        // Setting the parent moves the object to the end of the new parent's children and keeps its world position.
        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform value) { SetParent(value, true); }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            if (value == mParent) return;
            for (Transform t = value; t != null; t = t.mParent)
                if (t == this) throw new InvalidOperationException("Cannot make a transform a child of itself: " + name);
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            SetParentQuiet(value);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(go, was);
        }

        // Re-parents without activation changes or position adjustment.
        internal void SetParentQuiet(Transform value)
        {
            if (mParent != null) mParent.children.Remove(this);
            mParent = value;
            if (value != null) value.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        // Direct child of that name; "a/b" walks down a path. Null when missing.
        public Transform Find(string name)
        {
            Transform cur = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public Transform FindChild(string name) { return Find(name); }

        // Enumerates a snapshot of the children, so the loop may destroy or re-parent them.
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
