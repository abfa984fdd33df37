// Stand-in for the Unity engine: Transform (hierarchy and positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index)
        {
            // A blank object stands in for content no file holds: its children are there when asked for.
            while (index >= children.Count && go.blank) Engine.CreateBlank(name + children.Count, this);
            return children[index];
        }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 pos = position, s = lossyScale; Quaternion r = rotation;
            bool was = go.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = r;
                var ps = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
            Engine.ActiveChanged(go, was);
        }
        static float Div(float a, float b) => b == 0f ? a : a / b;

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                var next = t.children.Find(c => !c.destroyed && c.name == part);
                // As in GetChild, a blank object makes up a missing child on demand, where Unity's
                // Find returns null.
                if (next is null && go.blank && !go.destroyed) next = Engine.CreateBlank(part, t).transform;
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        internal Vector3 lossyScale
        {
            get
            {
                var p = parentT is null ? Vector3.one : parentT.lossyScale;
                return Vector3.Scale(p, localScale);
            }
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentT is null ? q : parentT.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = parentT is null ? p : parentT.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }
}
