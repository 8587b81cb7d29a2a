// Stand-in for Unity's Transform (engine not available here): a position, rotation and scale relative to a
// parent, with the world-space maths of a translate-rotate-scale hierarchy, and the children by name or path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }

        // Keeps the world position, rotation and scale when worldPositionStays.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent is not null && parent.destroyed) parent = null;
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            gameObject.ChangeActivation(() =>
            {
                parentT?.children.Remove(this);
                parentT = parent;
                parent?.children.Add(this);
                if (!worldPositionStays) return;
                position = p;
                rotation = r;
                localScale = parent is null ? s : Divide(s, parent.lossyScale);
            });
        }

        public int childCount => children.Count;
        /// <summary>
        /// Past the last child this throws the List's ArgumentOutOfRangeException, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        // A child by name or "a/b" path, inactive ones included. On a placeholder, a missing one is made blank.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = t.children.Find(c => c.name == part);
                if (next is null && gameObject.isPlaceholder)
                {
                    next = new GameObject(part) { isPlaceholder = true }.transform;
                    next.SetParent(t, false);
                }
                if (next is null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT is null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT is null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies the scales axis by axis and ignores every parent's rotation. Unity derives
        /// lossyScale from the world matrix instead, so under a rotated parent with uneven scale
        /// the two differ.
        /// </summary>
        public Vector3 lossyScale => parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPos + localRot * Vector3.Scale(localScl, point);
            return parentT is null ? p : parentT.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentT is null ? point : parentT.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRot) * (p - localPos), localScl);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRot = localRot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
