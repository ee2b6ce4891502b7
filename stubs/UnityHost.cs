// Stand-in for the Unity engine (UnityEngine): the host's part that the start and the tests use to register a scene
// builder, load it, set input and run frames, plus the frame loop itself (Start, FixedUpdate and physics, Update,
// coroutines, LateUpdate, then the Destroy and LoadLevel that are due).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        const float FrameTime = 0.02f;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static float fixedTime;
        internal static string levelDue;
        internal static bool loading;
        internal static int assetDepth;
        internal static readonly Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>();
        /// <summary>Every line the game logged since the last reset.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>The objects of the scene, kept ones included.</summary>
        public static IEnumerable<GameObject> Scene { get { return objects.ToArray(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Builds an asset (a prefab): its objects are outside the scene and never wake.</summary>
        public static GameObject Asset(string name, Action<GameObject> build)
        {
            assetDepth++;
            try
            {
                GameObject go = new GameObject(name);
                build(go);
                return go;
            }
            finally { assetDepth--; }
        }

        public static void AddResource(string folder, Object asset)
        {
            if (!resources.ContainsKey(folder)) resources[folder] = new List<Object>();
            resources[folder].Add(asset);
        }

        /// <summary>Forgets every object, scene state, input and stored preference: a fresh launch.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            doomed = new List<KeyValuePair<Object, float>>();
            Physics.touching.Clear();
            resources.Clear();
            Log.Clear();
            levelDue = null;
            fixedTime = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.prefs.Clear();
            Random.rng = new System.Random(1);
            Soomla.Store.SoomlaStore.Reset();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.kept && go.transform.parent == null) DestroyNow(go);
            loading = true;
            List<GameObject> before = new List<GameObject>(objects);
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                if (!before.Contains(go) && go.transform.parent == null) AwakeTree(go);
        }

        // The held state of the inputs for the next frames; Down and Up come from the change between frames.
        public static void SetButton(string name, bool held) { Input.buttons[name] = held; }
        public static void SetKey(KeyCode key, bool held) { Input.keys[key] = held; }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void SetMouse(Vector2 pixel, bool buttonHeld) { Input.mousePosition = pixel; Input.mouseHeld = buttonHeld; }

        /// <summary>
        /// Each frame advances time by exactly FrameTime (0.02 s) here, unlike Unity, which
        /// measures the real time between frames.
        /// </summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            RunStarts();
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics.Step();
                RunStarts();
            }
            if (Input.GetMouseButtonDown(0) && Camera.main != null)
            {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                    Send(hit.collider.gameObject, "OnMouseDown", null);
            }
            Call("Update");
            RunCoroutines(false);
            Call("LateUpdate");
            RunCoroutines(true);
            EndOfFrame();
            Input.EndFrame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) objects.Add(go);
        }

        internal static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Invoke(b, "Start", null);
                }
            }
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Invoke(b, method, null);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b) all.Add(b);
            return all;
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Invoke(b, "Awake", null);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Awake(c);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Calls the method as Unity does: an exception is logged and the frame goes on.
        static bool Invoke(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
            }
            return true;
        }

        internal static bool Send(GameObject go, string method, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.awoken) received |= Invoke(b, method, value);
            return received;
        }

        internal static IEnumerable<Transform> Tree(Transform root)
        {
            yield return root;
            foreach (Transform child in root.children.ToArray())
                foreach (Transform t in Tree(child)) yield return t;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); return false; }
            if (!more) return false;
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                // This stub stops a coroutine only when its owner's GameObject is destroyed or
                // inactive, so a coroutine keeps running after Destroy on just its MonoBehaviour,
                // unlike Unity, which stops every coroutine of a destroyed behaviour.
                if (c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                // Any yielded value other than WaitForSeconds or WaitForEndOfFrame, a yielded
                // Coroutine included, resumes on the next frame's pass here, unlike Unity, which
                // holds a routine that yields a Coroutine until that one finishes.
                bool due = endOfFrame ? c.waitFor is WaitForEndOfFrame
                    : c.waitFor is WaitForSeconds ? Time.time >= c.resumeAt - 1e-5f : !(c.waitFor is WaitForEndOfFrame);
                if (due && !Step(c)) coroutines.Remove(c);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value > Time.time + 1e-5f) continue;
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (levelDue != null)
            {
                string level = levelDue;
                levelDue = null;
                LoadScene(level);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                foreach (Transform t in Tree(go.transform))
                {
                    foreach (Component part in t.gameObject.components.ToArray())
                    {
                        if (part is MonoBehaviour b && b.awoken) Invoke(b, "OnDestroy", null);
                        part.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.SetParentKeepLocal(null);
            }
            else if (c != null)
            {
                if (c is MonoBehaviour b && b.awoken) Invoke(b, "OnDestroy", null);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // Instantiate: the object with its children and components, serialized fields copied and references into
        // the original pointed at the clone's own parts; Awake runs once all of it is in place.
        internal static GameObject Clone(GameObject original, Vector3? position = null, Quaternion? rotation = null)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneTree(original, null, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component source && !(source is Transform))
                    CopyFields(source, (Component)pair.Value, map);
            clone.name = original.name + "(Clone)";
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (!loading) AwakeTree(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            int depth = assetDepth;
            assetDepth = 0;
            GameObject go = new GameObject(original.name);
            assetDepth = depth;
            go.layer = original.layer;
            go.tag = original.tag;
            go.active = original.active;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParentKeepLocal(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component source, Component target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine ? f.Name == "awoken" || f.Name == "started"
                        : !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsClass && type.IsSerializable && !(value is string) && !(value is Object))
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
