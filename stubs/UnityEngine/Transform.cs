// Stand-in of the Unity engine: Transform (hierarchy, local and world pose, Find, Translate).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform() { }

        /// <summary>A point given in this transform's local space, in world space.</summary>
        internal Vector3 LocalToWorld(Vector3 p)
        {
            var inParent = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentField == null ? inParent : parentField.LocalToWorld(inParent);
        }

        internal Vector3 WorldToLocal(Vector3 p)
        {
            var inParent = parentField == null ? p : parentField.WorldToLocal(p);
            var unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

        /// <summary>
        /// Private in this stub and only a component-wise product of the parents' scales, so
        /// rotation is ignored. Unity's lossyScale is public and takes rotation into account, so
        /// the two differ under rotated parents.
        /// </summary>
        Vector3 lossyScale
        {
            get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.LocalToWorld(localPosition); }
            set { localPosition = parentField == null ? value : parentField.WorldToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Transform parent
        {
            get { return parentField; }
            set { SetParent(value, true); }
        }

        /// <summary>Moves the transform under a new parent, keeping its world pose when worldPositionStays, otherwise its local one.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentField) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentField?.children.Remove(this);
            parentField = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                World.MoveToScene(gameObject, newParent.gameObject.scene, newParent.gameObject.isAsset);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var parentScale = newParent == null ? new Vector3(1, 1, 1) : newParent.lossyScale;
                localScale = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
            }
        }

        /// <summary>Moves along the given vector in this transform's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        /// <summary>Finds a child by name, or by a path such as "a/b" below this transform.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var child in current.children)
                    if (child.gameObject.name == part && !child.gameObject.destroyed) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        /// <summary>
        /// Walks a copy of the child list taken at the call, so every original child is still
        /// visited if children are reparented during the loop. Unity's transform enumerator reads
        /// the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
