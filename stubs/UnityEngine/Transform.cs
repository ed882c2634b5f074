// Stand-in for the Unity engine: the Transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent-child tree of transforms whose world position, rotation and scale are
    /// computed on each read by walking up the parents; unlike Unity, the point conversions are
    /// private and lossyScale is internal.
    /// </summary>
    public class Transform : Component
    {
        private Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 scale = Vector3.one;
        private Transform parentTrans;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value.Normalized(); }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTrans == null ? localPos : parentTrans.TransformPoint(localPos); }
            set { localPos = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTrans == null ? localRot : parentTrans.rotation * localRot; }
            set { localRot = parentTrans == null ? value.Normalized() : Quaternion.Inverse(parentTrans.rotation) * value.Normalized(); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get { return parentTrans == null ? scale : Vector3.Scale(parentTrans.lossyScale, scale); }
        }

        // setting the parent keeps the world position, rotation and scale, as the engine does
        public Transform parent
        {
            get { return parentTrans; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 world = lossyScale;
                if (parentTrans != null)
                    parentTrans.children.Remove(this);
                parentTrans = value;
                if (value != null)
                    value.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 p = value == null ? Vector3.one : value.lossyScale;
                // The kept scale comes from dividing world scale by the parent's axis by axis, so,
                // unlike Unity, which works from full matrices, parent rotation plays no part.
                scale = new Vector3(world.x / p.x, world.y / p.y, world.z / p.z);
            }
        }

        public Transform root
        {
            get { return parentTrans == null ? this : parentTrans.root; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        private Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        private Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        internal void CopyFrom(Transform t, Transform newParent)
        {
            localPos = t.localPos;
            localRot = t.localRot;
            scale = t.scale;
            parentTrans = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }
    }
}
