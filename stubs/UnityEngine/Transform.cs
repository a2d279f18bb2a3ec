// Stands in for the Unity engine: the Transform hierarchy (no rotation or scale maths) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        /// <summary>Kept only: Rotate adds to it, nothing turns.</summary>
        public Vector3 eulerAngles { get; set; }

        /// <summary>World position: the parent's position plus localPosition.</summary>
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null)
                    t = t.parentT;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentT))
                return;
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentT != null)
                parentT.children.Remove(this);
            parentT = parent;
            if (parent != null)
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
            Engine.ActivityChanged(gameObject, was);
        }

        /// <summary>
        /// A bad index throws the List's ArgumentOutOfRangeException here, while Unity throws a
        /// UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        /// <summary>A path such as "Base/BaseBox" over direct children by name.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public Transform FindChild(string path) => Find(path);

        public void SetAsFirstSibling()
        {
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT.children.Insert(0, this);
            }
        }

        public void Translate(Vector3 translation) => localPosition += translation;

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);

        /// <summary>Without rotation, Space.Self and Space.World move alike.</summary>
        public void Translate(float x, float y, float z, Space relativeTo) => localPosition += new Vector3(x, y, z);

        /// <summary>
        /// Angles add up here without wrapping, so negative values read back as negative; Unity's
        /// eulerAngles reads back within 0 to 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal void ReplaceBy(Transform t)
        {
            t.go = go;
            t.parentT = parentT;
            t.children = children;
            t.localPosition = localPosition;
            t.eulerAngles = eulerAngles;
            foreach (Transform child in children)
                child.parentT = t;
            if (parentT != null)
                parentT.children[parentT.children.IndexOf(this)] = t;
            go.components[0] = t;
            destroyed = true;
        }
    }

    /// <summary>anchoredPosition is the x and y of localPosition.</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// Anchors and pivot play no part here, while Unity measures anchoredPosition from the
        /// anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
