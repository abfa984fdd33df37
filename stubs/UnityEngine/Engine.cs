// Stand-in for the Unity engine: the player loop the host drives (frames, life cycle, scenes, blank objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), deferred = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<WWW> requests = new List<WWW>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int suspend, sceneIndex = -1;
        internal static string pendingScene;
        internal static AsyncOperation pendingOp;
        static bool quitSent;

        public static bool QuitRequested { get; internal set; }
        public static string DataPath { get; set; } = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "userdata");
        public static string DeviceId { get; set; } = Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "player1";
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
        public static void Click(Vector3 screenPosition) => Input.pendingClick = screenPosition;

        public static GameObject CreateBlank(string name, Transform parent = null)
        {
            var g = new GameObject(name, parent?.gameObject.template ?? false, true);
            if (!(parent is null)) g.transform.SetParent(parent, false);
            return g;
        }

        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            foreach (var w in requests.ToArray()) if (w.Poll()) requests.Remove(w);
            LoadPendingScene();
            for (int n = 0; n < 10; n++)
            {
                var fresh = behaviours.Where(b => !b.started && Running(b)).ToArray();
                if (fresh.Length == 0) break;
                foreach (var b in fresh)
                {
                    if (b.started || !Running(b)) continue;
                    b.started = true;
                    var m = Method(b.GetType(), "Start");
                    if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { if (Invoke(b, m, null) is IEnumerator e) StartCoroutine(b, e); }
                    else if (m != null) Invoke(b, m, null);
                }
            }
            foreach (var i in invokes.ToArray())
            {
                if (i.frame >= Time.frameCount || Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.rate < 0f) invokes.Remove(i); else i.at += i.rate;
                if (!i.owner.destroyed) Call(i.owner, i.method, null);
            }
            // Only Update and LateUpdate run each frame; FixedUpdate, which Unity calls on a fixed
            // time step, is never called here.
            RunLoop("Update");
            RunCoroutines(false);
            RunLoop("LateUpdate");
            RunCoroutines(true);
            foreach (var d in destroyQueue.ToArray())
                if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            LoadPendingScene();
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(o => o.destroyed);
            // PlayerPrefs are written out at the end of each frame that changed them. Unity writes
            // them only on PlayerPrefs.Save or when the application quits.
            PlayerPrefs.SaveIfDirty();
        }

        static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy && b.awoken;

        static void RunLoop(string name)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && Running(b)) { var m = Method(b.GetType(), name); if (m != null) Invoke(b, m, null); }
        }

        public static void Reset()
        {
            foreach (var o in objects.ToArray()) if (o.transform.parent is null) DestroyNow(o);
            objects.Clear(); behaviours.Clear(); deferred.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); requests.Clear(); scenes.Clear();
            Resources.cache.Clear();
            sceneIndex = -1; pendingScene = null; pendingOp = null; suspend = 0;
            QuitRequested = quitSent = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Unload();
        }

        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToArray()) { if (!b.destroyed) { Call(b, "OnApplicationPause", paused); Call(b, "OnApplicationFocus", !paused); } }
        }

        internal static void Quit()
        {
            QuitRequested = true;
            if (quitSent) return;
            quitSent = true;
            foreach (var b in behaviours.ToArray()) if (!b.destroyed) Call(b, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        // ---- scenes
        internal static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            var name = pendingScene; var op = pendingOp;
            pendingScene = null; pendingOp = null;
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered"); return; }
            foreach (var o in objects.ToArray())
                if (!o.destroyed && o.transform.parent is null && !o.keepOnLoad) DestroyNow(o);
            sceneIndex = index;
            Time.timeSinceLevelLoad = 0f;
            suspend++;
            try { scenes[sceneIndex].build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { suspend--; }
            WakeDeferred();
            // The operation finishes in the same Frame that loads the scene, so its progress jumps
            // to 1 in one step; Unity's asynchronous load spreads over several frames.
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }

        // ---- life cycle
        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (!b.live && b.enabled && !b.destroyed && b.go.activeInHierarchy) { b.live = true; Call(b, "OnEnable", null); }
        }
        internal static void WakeDeferred()
        {
            if (suspend > 0) return;
            var list = deferred.ToArray();
            deferred.Clear();
            foreach (var b in list) if (!b.destroyed && b.go.activeInHierarchy) Wake(b);
        }
        internal static void Sleep(MonoBehaviour b)
        {
            if (b.live) { b.live = false; Call(b, "OnDisable", null); }
        }
        internal static void Activate(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) if (!b.destroyed) Wake(b);
            foreach (Transform c in g.transform) if (c.gameObject.activeSelf) Activate(c.gameObject);
        }
        static void Deactivate(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                Sleep(b);
                StopCoroutines(b, c => true);
            }
            foreach (Transform c in g.transform) if (c.gameObject.activeSelf) Deactivate(c.gameObject);
        }
        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (suspend > 0 || was == g.activeInHierarchy) return;
            if (was) Deactivate(g); else Activate(g);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.dying) return;
                g.dying = true;
                if (g.activeInHierarchy) Deactivate(g);
                foreach (Transform c in g.transform) DestroyNow(c.gameObject);
                foreach (var c in g.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = g.transform.destroyed = true;
            }
            else if (obj is Component c)
            {
                // Destroying a Transform destroys its whole GameObject here; Unity refuses to
                // destroy a Transform and logs an error instead.
                if (c is Transform) { DestroyNow(c.go); return; }
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c is MonoBehaviour b)
                {
                    Sleep(b);
                    if (b.awoken) Call(b, "OnDestroy", null);
                    StopCoroutines(b, c => true);
                    invokes.RemoveAll(i => i.owner == (object)b);
                }
            }
            else obj.destroyed = true;
        }

        internal static IEnumerable<Object> LiveComponents(Type t) =>
            objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => t == typeof(GameObject) ? new Object[] { o } : o.components.Where(t.IsInstanceOfType).ToArray<Object>());

        // ---- reflection
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var s = t; m == null && s != null && s != typeof(MonoBehaviour); s = s.BaseType)
                m = s.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = m;
        }
        static object Invoke(object target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }
        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            Invoke(b, m, arg);
            return true;
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c, false);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
        }

        static void Step(Coroutine c, bool atEnd)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y; c.frame = Time.frameCount; c.atEnd = atEnd;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool atEnd)
        {
            if (c.wait is WaitForEndOfFrame) return atEnd && (c.frame < Time.frameCount || !c.atEnd);
            if (atEnd || c.frame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case WaitUntil u: return u.predicate();
                case Coroutine o: return o.done;
                case WWW w: return w.isDone;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool atEnd)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                bool ready;
                try { ready = Ready(c, atEnd); }
                catch (Exception e) { Debug.LogException(e); c.done = true; continue; }
                if (ready) Step(c, atEnd);
            }
        }

        // ---- Instantiate
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject g) return CloneTree(g, parent, true);
            if (original is Component c) return CloneTree(c.go, parent, true).Own(c.GetType());
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var o = (Object)original.CloneAsset();
            o.name = original.name + "(Clone)";
            return o;
        }
        static GameObject CloneTree(GameObject src, Transform parent, bool top)
        {
            var g = new GameObject(top ? src.name + "(Clone)" : src.name, parent?.gameObject.template ?? false, src.blank) { layer = src.layer, tag = src.tag };
            if (!src.activeSelf) g.SetActive(false);
            var t = g.transform; var st = src.transform;
            if (!(parent is null)) t.SetParent(parent, false);
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            suspend++;
            try
            {
                // Only the component types are copied. The clone gets new components, not the
                // original's field values, unlike Unity's Instantiate, which copies serialized
                // values and remaps references inside the cloned hierarchy.
                foreach (var c in src.components.ToArray()) if (!(c is Transform) && !c.destroyed) g.AddComponent(c.GetType());
                foreach (Transform ch in st)
                    if (!t.children.Any(x => x.name == ch.name)) CloneTree(ch.gameObject, t, false);
            }
            finally { suspend--; }
            WakeDeferred();
            return g;
        }

        // ---- serialized fields
        static readonly Dictionary<Type, FieldInfo[]> fillable = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<Type> filling = new HashSet<Type>();

        static FieldInfo[] Fillable(Type t)
        {
            if (fillable.TryGetValue(t, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var s = t; s != null && s.Assembly != typeof(Engine).Assembly && s != typeof(object); s = s.BaseType)
                foreach (var f in s.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Kind(f.FieldType) != 0)
                        list.Add(f);
            return fillable[t] = list.ToArray();
        }

        static int Kind(Type t)
        {
            if (t == typeof(string)) return 1;
            if (t.IsArray && t.GetArrayRank() == 1) return 2;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return 3;
            if (t == typeof(GameObject)) return 4;
            if (typeof(Component).IsAssignableFrom(t)) return t.IsAbstract ? 0 : 5;
            if (t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) return 6;
            return 0;
        }

        /// <summary>
        /// Unity sets serialized fields from the scene or prefab file. Here, each serializable
        /// field that is still null gets a value made on the spot, guided by Content: an empty
        /// string, list or array, a new [Serializable] object filled the same way, or a GameObject
        /// or component on a child object named after the field. Unity would leave such an
        /// unassigned reference null.
        /// </summary>
        internal static void Fill(object target, Transform owner)
        {
            var t = target.GetType();
            if (filling.Count >= 4 || !filling.Add(t)) return;
            try
            {
                foreach (var f in Fillable(t))
                {
                    if (f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    object v = null;
                    switch (Kind(ft))
                    {
                        case 1: v = ""; break;
                        case 2: v = Elements(f, In(f, owner)); break;
                        case 3: v = Activator.CreateInstance(ft); break;
                        case 4:
                            Content.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var state);
                            var go = state?.StartsWith("=") == true ? ((Component)t.GetField(state.Substring(1)).GetValue(target)).gameObject : Child(In(f, owner), f.Name);
                            if (state == "inactive") go.SetActive(false);
                            v = go;
                            break;
                        case 5: var ch = Child(In(f, owner), f.Name); v = ch.Own(ft) ?? ch.AddComponent(ft); break;
                        case 6: v = Activator.CreateInstance(ft, true); Fill(v, owner); break;
                    }
                    f.SetValue(target, v);
                }
                foreach (var f in Fillable(t))
                    if (Kind(f.FieldType) == 5 && Content.TryGetValue(t.Name + "." + f.Name, out var link) && f.GetValue(target) is object c)
                        c.GetType().GetField(link.Split('=')[0]).SetValue(c, t.GetField(link.Split('=')[1]).GetValue(target));
            }
            finally { filling.Remove(t); }
        }

        /// <summary>
        /// What the scene and prefab files hold in array fields, by "Class.field": a count ("9"), a count
        /// with an enum field of each element set to its index ("2:buffMenuType"), or the classes that
        /// the elements carry ("HeroUI,QuestUI"). An array not named here is empty. For a component field,
        /// "member=field" links that member to another field of the owner (an input's "label=nickname").
        /// A GameObject field may name the fields whose objects the file keeps inside it ("grid,tabLabel"),
        /// be "inactive", or be another field's object ("=message").
        /// </summary>
        public static readonly Dictionary<string, string> Content = new Dictionary<string, string>();

        static Array Elements(FieldInfo f, Transform owner)
        {
            var et = f.FieldType.GetElementType();
            Content.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var spec);
            var parts = (spec ?? "0").Split(':');
            var classes = int.TryParse(parts[0], out int n) ? null : parts[0].Split(',');
            var a = Array.CreateInstance(et, classes?.Length ?? n);
            for (int i = 0; i < a.Length; i++)
            {
                int kind = Kind(et);
                if ((kind < 4 || kind == 6) && classes == null) { a.SetValue(kind == 1 ? "" : Activator.CreateInstance(et, true), i); continue; }
                var ch = Child(owner, f.Name + i);
                var ct = classes != null ? Resources.Behaviour(classes[i]) : et;
                Component c = ct == typeof(GameObject) ? null : ch.Own(ct) ?? ch.AddComponent(ct);
                if (parts.Length > 1) c.GetType().GetField(parts[1]).SetValue(c, Enum.ToObject(c.GetType().GetField(parts[1]).FieldType, i));
                a.SetValue(et == typeof(GameObject) ? ch : (object)c, i);
            }
            return a;
        }

        /// <summary>Where the scene file keeps a field's object: inside the GameObject field whose Content entry lists it ("Class.main" -> "grid,tabLabel").</summary>
        static Transform In(FieldInfo f, Transform owner)
        {
            string c = f.DeclaringType.Name + ".";
            foreach (var kv in Content)
                if (kv.Key.StartsWith(c) && f.DeclaringType.GetField(kv.Key.Substring(c.Length))?.FieldType == typeof(GameObject) && kv.Value.Split(',').Contains(f.Name))
                    return Child(owner, kv.Key.Substring(c.Length)).transform;
            return owner;
        }

        static GameObject Child(Transform owner, string name) =>
            owner.children.Find(c => c.name == name)?.gameObject ?? CreateBlank(name, owner);
    }
}
