// Stand-in for the Unity engine: Object (names, destruction, `== null` once destroyed, Instantiate, Find).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        internal virtual Object NameHolder => this;
        public string name { get => NameHolder.objName; set => NameHolder.objName = value; }

        internal Object CloneAsset() => (Object)MemberwiseClone();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || b.destroyed;
            if (b is null) return a.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o == null);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null || obj.destroyed) return;
            Engine.destroyQueue.Add((obj, Time.time + t));
        }
        public static void DestroyObject(Object obj, float t = 0f) => Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the object's hierarchy, where Unity only accepts a root object or
            // a component on one and warns otherwise.
            if (!(go is null)) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) => Engine.Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);

        public static Object[] FindObjectsOfType(Type type) => Engine.LiveComponents(type).Cast<Object>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => (T)(object)Engine.LiveComponents(typeof(T)).FirstOrDefault();
    }
}
