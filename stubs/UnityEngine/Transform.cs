// Stand-in for UnityEngine.Transform (UnityEngine.dll): the hierarchy and local/world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            // a placeholder answers for the children its prefab would have held
            while (index >= children.Count && index >= 0 && gameObject.isPlaceholder && gameObject.placeholderDepth < Placeholders.MaxDepth)
                Placeholders.Child(gameObject, "child" + children.Count);
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            for (Transform t = p; t != null; t = t.parentTransform)
                if (t == this) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive)
            {
                if (nowActive) Lifecycle.Activate(gameObject);
                else Lifecycle.Deactivate(gameObject);
            }
            Messages.Broadcast(gameObject, "OnTransformParentChanged", null, SendMessageOptions.DontRequireReceiver);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Scale is multiplied axis by axis up the parent chain, so parent rotation is not taken
        /// into account. Unity's public lossyScale is derived from the world matrix and does
        /// account for rotated parents.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform t = parentTransform; t != null; t = t.parentTransform)
                    s = Vector3.Scale(s, t.localScale);
                return s;
            }
        }

        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        // Child by path relative to this transform ("a/b/c"), inactive children included.
        public Transform Find(string name)
        {
            if (name == null) return null;
            Transform cur = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in cur.children)
                    if (!c.destroyed && c.gameObject.name == part) { next = c; break; }
                // a placeholder answers for the child its prefab would have held
                if (next == null && cur.gameObject.isPlaceholder && cur.gameObject.placeholderDepth < Placeholders.MaxDepth)
                    next = Placeholders.Child(cur.gameObject, part).transform;
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal override void DestroyNow()
        {
            Debug.LogEngineError("Destroying the transform component is not allowed.");
        }
    }
}
