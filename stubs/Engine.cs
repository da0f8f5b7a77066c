// Stand-in for the engine's loop: the host's side of the engine stand-in (scenes, frames, state).
// Not the engine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host surface: scenes as builders by level index, one frame a Step, Reset between runs.
    /// </summary>
    public static class Engine
    {
        class InvokeEntry { public MonoBehaviour target; public string method; public float due; }

        class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float waitUntil;
            public int frame;
            public bool done;
        }

        internal static readonly object NotFound = new object();
        const float Epsilon = 1e-5f;

        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static bool loading;
        static int pendingLevel = -1;
        static AsyncOperation pendingAsync;
        static int pendingAsyncFrame;
        static GameObject hovered, pressed;

        static int frameCount;
        internal static float realTime;

        /// <summary>Called with the animator and the trigger name each time a trigger is set.</summary>
        public static Action<Animator, string> TriggerSet;

        public static void SetScene(int level, Action build) { scenes[level] = build; }

        internal static int levelCount
        {
            get { int n = 0; foreach (int k in scenes.Keys) n = Math.Max(n, k + 1); return n; }
        }

        /// <summary>Loads a level at once, as the engine does for the first scene.</summary>
        public static void LoadLevel(int level) { LoadNow(level); }

        /// <summary>An object kept out of the scene: no messages, not found; Instantiate copies it.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); scenes.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); contacts.Clear();
            loading = false; pendingLevel = -1; pendingAsync = null; hovered = pressed = null;
            frameCount = 0; realTime = 0; TriggerSet = null;
            Time.Reset(); Input.Reset(); Screen.Reset(); Application.Reset(); PlayerPrefs.DeleteAll();
            AudioListener.volume = 1; Cursor.visible = true; Random.InitState(0);
            SmartLocalization.LanguageManager.instance = null;
        }

        public static void Step(float deltaTime = 1f / 60)
        {
            frameCount++;
            Time.Advance(deltaTime);
            realTime += deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.enabledCalled && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            // FixedUpdate runs once per Step with the frame's delta time, while Unity runs it on a
            // fixed timestep, zero or more times a frame.
            Broadcast("FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            MouseMessages();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            EndFrame();
            Input.EndFrame();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy) yield return go;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.enabledCalled && mb.started && !mb.destroyed) Send(mb, message);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message by name; returns NotFound when the component has none.</summary>
        internal static object Send(Component target, string message, object argument = null)
        {
            if (!(target is MonoBehaviour) || target.destroyed) return NotFound;
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m == null) return NotFound;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException, target);
                return null;
            }
        }

        internal static void SendAll(GameObject go, string message, object argument = null)
        {
            foreach (Component c in go.components.ToArray()) Send(c, message, argument);
        }

        /// <summary>Runs Awake, OnEnable and OnDisable that the object and its children now owe.</summary>
        internal static void Sync(GameObject go)
        {
            SyncOne(go);
            foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        static void SyncOne(GameObject go)
        {
            if (loading || !go.InScene) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (go.activeInHierarchy && !mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                bool active = go.activeInHierarchy && mb.enabledValue && mb.awoken && go.InScene;
                if (active && !mb.enabledCalled)
                {
                    mb.enabledCalled = true;
                    Send(mb, "OnEnable");
                }
                else if (!active && mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Send(mb, "OnDisable");
                }
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + delay });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.due > Time.time + Epsilon) continue;
                invokes.Remove(e);
                if (e.target && e.target.enabled && e.target.gameObject.activeInHierarchy && Send(e.target, e.method) == NotFound)
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            Advance(r);
            if (!r.done) routines.Add(r);
            return r;
        }

        static void Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    r.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e, r.owner);
                r.done = true;
                return;
            }
            r.wait = r.body.Current;
            r.frame = frameCount;
            if (r.wait is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
        }

        static bool Ready(Routine r)
        {
            if (r.wait is Routine other) return other.done;
            if (r.wait is AsyncOperation op) return op.isDone;
            if (r.frame >= frameCount) return false;
            if (r.wait is WaitForSeconds) return Time.time + Epsilon >= r.waitUntil;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) r.done = true;
                else if (!r.done && Ready(r)) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour mb) Retire(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Retire(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Send(mb, "OnDisable");
            }
            if (mb.awoken) Send(mb, "OnDestroy");
        }

        static void EndFrame()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value > Time.time + Epsilon) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadNow(level);
            }
            if (pendingAsync != null && frameCount >= pendingAsyncFrame)
            {
                AsyncOperation op = pendingAsync;
                pendingAsync = null;
                LoadNow(op.level);
                op.progress = 1;
                op.isDone = true;
            }
        }

        internal static void RequestLoad(int level) { pendingLevel = level; }

        internal static AsyncOperation RequestLoadAsync(int level)
        {
            pendingAsync = new AsyncOperation { level = level };
            pendingAsyncFrame = frameCount + 1;
            return pendingAsync;
        }

        static void LoadNow(int level)
        {
            Action build;
            if (!scenes.TryGetValue(level, out build))
            {
                Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            Application.loadedLevel = level;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray()) SyncOne(go);
            foreach (GameObject go in ActiveObjects()) SendAll(go, "OnLevelWasLoaded", level);
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            loading = wasLoading;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Sync(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Every instance field is copied here, private ones too, while Unity's Instantiate
                // copies only serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copied;
            if (value is Object o && map.TryGetValue(o, out copied)) return copied;
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            return value;
        }

        static void MouseMessages()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
            GameObject over = hit != null ? hit.gameObject : null;
            if (over != hovered)
            {
                if (hovered) SendAll(hovered, "OnMouseExit");
                hovered = over;
                if (over) SendAll(over, "OnMouseEnter");
            }
            else if (over) SendAll(over, "OnMouseOver");
            if (Input.GetMouseButtonDown(0))
            {
                pressed = over;
                if (over) SendAll(over, "OnMouseDown");
            }
            else if (Input.GetMouseButton(0) && pressed) SendAll(pressed, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && pressed)
            {
                SendAll(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        internal static void Collide(Collider2D a, Collider2D b, bool touching)
        {
            (Collider2D, Collider2D) key = (a, b);
            if (!touching)
            {
                contacts.Remove(key);
                return;
            }
            if (!contacts.Add(key)) return;
            Bounds ba = a.bounds, bb = b.bounds;
            Vector2 point = new Vector2(
                (Math.Max(ba.min.x, bb.min.x) + Math.Min(ba.max.x, bb.max.x)) / 2,
                (Math.Max(ba.min.y, bb.min.y) + Math.Min(ba.max.y, bb.max.y)) / 2);
            // Only OnCollisionEnter2D is sent here; Unity also sends OnCollisionStay2D and
            // OnCollisionExit2D.
            SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject, point));
            SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject, point));
        }
    }
}
