// Stand-in for Unity's Transform: parent and children, and positions without rotation.
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// No ancestor's localRotation enters position, lossyScale or InverseTransformPoint, so a
        /// rotated parent places its children as if it were unrotated, unlike Unity.
        /// </summary>
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == mParent)
                return;
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (mParent != null)
                mParent.children.Remove(this);
            else
                GameObject.roots.Remove(gameObject);
            mParent = newParent;
            if (mParent != null)
            {
                mParent.children.Add(this);
                if (mParent.gameObject.inScene && !gameObject.inScene)
                    MarkScene(this);
            }
            else if (gameObject.inScene)
                GameObject.roots.Add(gameObject);
            if (worldPositionStays)
                position = world;
            gameObject.ActivityChanged(was);
        }

        internal static void MarkScene(Transform t)
        {
            t.gameObject.inScene = true;
            foreach (Transform child in t.children)
                MarkScene(child);
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set
            {
                if (mParent == null)
                    localPosition = value;
                else
                    localPosition = mParent.InverseTransformPoint(value);
            }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 d = point - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child by name, or by path ("a/b"), whether active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
