// Stand-in for the game engine's player loop (UnityEngine): the host registers scene builders, then
// runs frames of 0.02 s. Each frame: Awake and Start as needed, FixedUpdate, the physics step,
// Update, delayed Invokes, coroutines, then the destruction and scene loads asked for in the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static string[] layers = { "Default" };
        public static string sceneName { get; private set; }
        public static int sceneLoads { get; private set; }
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Delayed> invokes = new List<Delayed>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static List<Action> later = new List<Action>();
        static string pendingScene;
        static bool building;

        internal class Delayed { public MonoBehaviour target; public string method; public float remaining; }
        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float resumeAt; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys everything, then builds the named scene with time and input fresh.</summary>
        public static void Start(string name)
        {
            foreach (GameObject g in roots.ToList()) DestroyTree(g);
            roots.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); later.Clear();
            Time.Reset();
            Input.ReleaseAll();
            Build(name);
        }

        public static void LoadScene(string name) => pendingScene = name;

        /// <summary>Takes an object out of the scene: it becomes a template that only Instantiate uses.</summary>
        public static GameObject Prefab(GameObject g)
        {
            roots.Remove(g);
            g.isPrefab = true;
            return g;
        }

        /// <summary>Runs a callback at the start of the next frame.</summary>
        public static void Later(Action action) => later.Add(action);

        public static void Run(float seconds)
        {
            for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / frameTime)); i < n; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance();
            List<Action> due = later;
            later = new List<Action>();
            due.ForEach(a => a());
            List<MonoBehaviour> scripts = Components<MonoBehaviour>().ToList();
            foreach (MonoBehaviour m in scripts) Awake(m);
            foreach (MonoBehaviour m in scripts.Where(Runs).Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            // FixedUpdate and the physics step run once a frame, and not at all when the frame's
            // deltaTime is zero. Unity instead runs FixedUpdate on its own fixed timestep, which
            // can mean none, one or several calls in a frame.
            if (Time.deltaTime > 0)
            {
                foreach (MonoBehaviour m in scripts.Where(m => m.started && Runs(m))) Call(m, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            // This loop makes no LateUpdate, OnEnable or OnDisable calls, while Unity sends each
            // of them to scripts that define them.
            foreach (MonoBehaviour m in scripts.Where(m => m.started && Runs(m))) Call(m, "Update");
            foreach (Delayed d in invokes.ToList())
            {
                d.remaining -= Time.deltaTime;
                if (d.remaining > 0.0001f) continue;
                invokes.Remove(d);
                if (Object.Alive(d.target)) Call(d.target, d.method);
            }
            foreach (Routine r in routines.ToList())
            {
                if (!Object.Alive(r.owner) || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.unscaledTime >= r.resumeAt - 0.0001f && !Step(r)) routines.Remove(r);
            }
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject g) DestroyTree(g);
                else { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
            }
            doomed.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject g in roots.Where(g => !g.kept).ToList()) DestroyTree(g);
                Build(name);
            }
        }

        static void Build(string name)
        {
            sceneName = name;
            sceneLoads++;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject g in roots.ToList()) AwakeTree(g);
        }

        static bool Runs(MonoBehaviour m) => m.enabled && !m.doomed && !m.destroyed && m.awoken;

        /// <summary>Every game object of the scene that is active, in hierarchy order.</summary>
        public static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(Tree).Where(g => !g.destroyed);

        static IEnumerable<GameObject> Tree(GameObject g) =>
            g.activeSelf ? new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject))) : Enumerable.Empty<GameObject>();

        public static IEnumerable<T> Components<T>() => Active().SelectMany(g => g.GetComponents<T>());

        internal static void AwakeTree(GameObject g)
        {
            if (building || g.transform.root.gameObject.isPrefab || !g.activeInHierarchy) return;
            foreach (GameObject o in Tree(g).ToList())
                foreach (MonoBehaviour m in o.GetComponents<MonoBehaviour>().ToList()) Awake(m);
        }

        static void Awake(MonoBehaviour m)
        {
            if (m.awoken || m.doomed) return;
            m.awoken = true;
            Call(m, "Awake");
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo method = null;
            for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name);
            return methods[(type, name)] = method;
        }

        /// <summary>Calls a script's method by name, with the argument when it takes one.</summary>
        internal static void Call(MonoBehaviour m, string name, object argument = null)
        {
            MethodInfo method = Method(m.GetType(), name);
            if (method == null || m.doomed && name != "OnDestroy") return;
            try { method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(m.name + "." + name + ": " + e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        /// <summary>Runs a coroutine to its next wait; false once it has ended.</summary>
        static bool Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                // Any other yielded value, such as null or a Coroutine, resumes the routine on the
                // next frame. A yielded Coroutine is an empty object here, so nothing waits for
                // that routine to end, as it would in Unity.
                r.resumeAt = Time.unscaledTime + (top.Current is WaitForSecondsRealtime w ? w.time : 0.001f);
                return true;
            }
            return false;
        }

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static void Doom(Object o)
        {
            doomed.Add(o);
            o.doomed = true;
            if (o is GameObject g)
                foreach (GameObject t in Tree(g).Concat(new[] { g }))
                {
                    t.doomed = true;
                    t.components.ForEach(c => c.doomed = true);
                }
        }

        static void DestroyTree(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform c in g.transform.children.ToList()) DestroyTree(c.gameObject);
            g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList().ForEach(m => Call(m, "OnDestroy"));
            g.components.ForEach(c => c.destroyed = true);
            g.destroyed = true;
            if (g.transform.parentTransform is null) roots.Remove(g); else g.transform.parentTransform.children.Remove(g.transform);
        }

        /// <summary>
        /// Copies an object, its children and their components. Public and [SerializeField] fields are
        /// copied; references inside the copied hierarchy point at the copy, as the engine does.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, Vector3? position)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(GameObjectOf(original), map);
            copy.name += "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            copy.transform.parent = parent;
            if (position.HasValue) copy.transform.position = position.Value;
            AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(g.name, g.transform.GetType()) { tag = g.tag, layer = g.layer };
            if (!g.activeSelf) copy.SetActive(false);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localScale = g.transform.localScale;
            if (g.transform is RectTransform rt)
            {
                ((RectTransform)copy.transform).sizeDelta = rt.sizeDelta;
                ((RectTransform)copy.transform).anchoredPosition = rt.anchoredPosition;
            }
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in g.transform.children) CloneTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Copy(f.GetValue(from), f.FieldType, map, out object value))
                        f.SetValue(to, value);
        }

        /// <summary>Copies a serialized value; false for what the engine does not serialize.</summary>
        static bool Copy(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || value is IDictionary) return false;
            if (value is Object o) copy = map.TryGetValue(o, out Object mapped) ? mapped : o;
            else if (value is IList list)
            {
                IList result = value is Array ? Array.CreateInstance(type.GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    Copy(list[i], list[i]?.GetType() ?? typeof(object), map, out object item);
                    if (value is Array) result[i] = item; else result.Add(item);
                }
                copy = result;
            }
            else if (value != null && !type.IsValueType && !(value is string))
            {
                if (!type.IsSerializable || type.Assembly == typeof(object).Assembly) return false;
                copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
            }
            return true;
        }
    }
}
