// Engine stand-in: the Transform of the Unity engine, with parents and children; world values go
// through the parents. Unity is not on this machine and is not rebuilt; this is a plain
// replacement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the local values (the stand-in's only form of SetParent).
        /// </summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (mParent != null)
                {
                    mParent.children.Remove(this);
                }
                mParent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        private Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        /// <summary>
        /// Moves in the object's own space.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>
        /// Turns about an axis through the object's own position. This old form of the engine takes
        /// the angle in radians.
        /// </summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis((float)(angle * 180.0 / Math.PI), axis) * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 1e-5f)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }
    }
}
