// Stand-in for Unity's Transform and RectTransform (no engine here): parent/children tree with plain local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; t != null; t = t.parentTransform)
                if (t == this) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Detach();
            if (p == null)
            {
                if (!gameObject.destroyed && !GameObject.roots.Contains(gameObject)) GameObject.roots.Add(gameObject);
            }
            else
            {
                GameObject.roots.Remove(gameObject);
                parentTransform = p;
                p.children.Add(this);
            }
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            localScale = p == null ? ws : Div(ws, p.lossyScale);
        }
        internal void Detach()
        {
            parentTransform?.children.Remove(this);
            parentTransform = null;
        }
        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray()) c.SetParent(null);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public void SetAsFirstSibling()
        {
            IList s = parentTransform != null ? parentTransform.children : GameObject.roots;
            object self = parentTransform != null ? this : gameObject;
            s.Remove(self);
            s.Insert(0, self);
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        /// <summary>
        /// Multiplies the parents' local scales axis by axis and ignores their rotations. Unity
        /// takes lossyScale from the world matrix, so a rotated parent with non-uniform scale gives
        /// different results. The same goes for TransformPoint and the world pose that SetParent
        /// restores.
        /// </summary>
        public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        internal virtual void CopyPoseTo(Transform t)
        {
            t.localPos = localPos;
            t.localRot = localRot;
            t.localScl = localScl;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Reads and writes the local position because this stub has no anchors. In Unity,
        /// anchoredPosition is measured from the anchor reference point, so it matches
        /// localPosition only when the anchors line up with it.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyPoseTo(Transform t)
        {
            base.CopyPoseTo(t);
            if (!(t is RectTransform r)) return;
            r.sizeDelta = sizeDelta;
            r.pivot = pivot;
        }
    }
}
