// Stand-in for the Unity engine: GameObject (activation, components, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool blank, template, keepOnLoad, dying;
        bool active = true;

        public Transform transform { get; }
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }
        internal GameObject(string name, bool template, bool blank)
        {
            this.name = name; this.template = template; this.blank = blank;
            transform = new Transform { go = this };
            components.Add(transform);
            if (!template) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent is null ? !template : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !template) { Engine.behaviours.Add(mb); Engine.deferred.Add(mb); }
            Engine.suspend++;
            try { Engine.Fill(c, transform); }
            finally { Engine.suspend--; }
            Engine.WakeDeferred();
            return c;
        }

        static bool Matches(Component c, Type t) => !c.destroyed && t.IsInstanceOfType(c);
        bool Adds(Type t) => blank && !destroyed && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;

        internal Component Own(Type t) => components.FirstOrDefault(c => Matches(c, t));
        /// <summary>
        /// When the object was built with the blank flag, a missing component of a concrete
        /// Component type is created and added here instead of returning null, unlike Unity, whose
        /// GetComponent never adds a component.
        /// </summary>
        public Component GetComponent(Type type) => Own(type) ?? (Adds(type) ? AddComponent(type) : null);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => Matches(c, typeof(T))).Cast<T>().ToArray();

        internal IEnumerable<Component> InChildren(Type t, bool inactive) =>
            (inactive || activeInHierarchy ? components.Where(c => Matches(c, t)) : Enumerable.Empty<Component>())
            .Concat(transform.children.ToArray().SelectMany(ch => ch.gameObject.InChildren(t, inactive)));
        public Component GetComponentInChildren(Type t, bool includeInactive = false) =>
            InChildren(t, includeInactive).FirstOrDefault() ?? (Adds(t) ? AddComponent(t) : null);
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        internal IEnumerable<Component> InParent(Type t)
        {
            for (var tr = transform; !(tr is null); tr = tr.parent)
                foreach (var c in tr.gameObject.components) if (Matches(c, t)) yield return c;
        }
        public T GetComponentInParent<T>() => (T)(object)InParent(typeof(T)).FirstOrDefault();
        /// <summary>
        /// includeInactive is ignored, so components on inactive ancestors are always returned,
        /// unlike Unity, which skips inactive objects unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => InParent(typeof(T)).Cast<T>().ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                found |= Engine.Call(c, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public static GameObject Find(string name)
        {
            var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            var roots = Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy && (!name.StartsWith("/") || o.transform.parent is null));
            foreach (var o in roots.ToArray())
            {
                if (o.name != parts[0]) continue;
                var t = parts.Length == 1 ? o.transform : o.transform.Find(string.Join("/", parts.Skip(1)));
                if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
