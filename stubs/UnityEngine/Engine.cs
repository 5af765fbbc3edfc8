// The engine stand-in's own driving surface (not Unity's), shared by the example and the tests:
// register scenes and resources, load a scene, run frames, send mouse presses and keys, reset.
// It also holds the frame loop that gives the scripts Unity's life cycle.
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
        /// <summary>Whether Debug.Log prints to standard output.</summary>
        public static bool PrintLog = true;
        /// <summary>Exceptions thrown by scripts; logged and passed over, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Application.persistentDataPath.</summary>
        public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
        public static bool QuitRequested;
        public static int Frame { get; private set; }
        public static string ActiveScene { get; private set; } = "";

        internal static string pendingScene;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> loaders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static int assetBuilding;
        internal static int deferAwake;
        static long counter;

        // ---------------------------------------------------------------- driving surface

        /// <summary>Destroys everything and forgets scenes, resources, time, keys and errors.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            loaders.Clear();
            resources.Clear();
            overlaps.Clear();
            keysDown.Clear();
            keysNext.Clear();
            Exceptions.Clear();
            Application.ClearLogHandlers();
            pendingScene = null;
            ActiveScene = "";
            QuitRequested = false;
            Frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Registers what Resources.Load(path) returns; made on the first load, then kept.</summary>
        public static void RegisterResource(string path, Func<Object> load)
        {
            loaders[path] = load;
        }

        /// <summary>Builds a prefab: an asset object that is not in the scene and gets no messages.</summary>
        public static GameObject BuildPrefab(string name, Action<GameObject> build)
        {
            assetBuilding++;
            try
            {
                GameObject go = new GameObject(name);
                build(go);
                return go;
            }
            finally
            {
                assetBuilding--;
            }
        }

        /// <summary>Loads a scene now (the host's start); scripts use Application.LoadLevel.</summary>
        public static void LoadScene(string name)
        {
            LoadSceneNow(name);
        }

        /// <summary>Runs one frame of the given length; game time is that times Time.timeScale.</summary>
        public static void Step(float seconds)
        {
            Frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            keysDown.Clear();
            keysDown.UnionWith(keysNext);
            keysNext.Clear();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.createdFrame < Frame && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start", null);
                }
            }
            // Unlike Unity, which runs physics in fixed time steps, the stub checks overlaps once
            // per frame, before Update, and not at all when the frame's game time is zero.
            if (Time.deltaTime > 0)
            {
                Physics();
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Runs(mb))
                {
                    Send(mb, "Update", null);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.startFrame == Frame)
                {
                    continue;
                }
                if (!Alive(c.owner) || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                try
                {
                    // The yielded value is never looked at, so each live routine advances one step
                    // per frame, whereas Unity waits out a yielded WaitForSeconds or nested
                    // coroutine before resuming.
                    if (!c.routine.MoveNext())
                    {
                        coroutines.Remove(c);
                    }
                }
                catch (Exception e)
                {
                    coroutines.Remove(c);
                    Report(e);
                }
            }
            keysDown.Clear();
            EndOfFrame();
        }

        /// <summary>Runs frames of frameTime until the given seconds have passed, or the game quits.</summary>
        public static void Run(float seconds, float frameTime = 0.02f)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step(frameTime);
            }
        }

        /// <summary>A key press that Input.GetKeyDown sees in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysNext.Add(key);
        }

        /// <summary>The mouse on an object: OnMouseEnter and OnMouseDown, one frame, then OnMouseUp and OnMouseExit.</summary>
        public static void Click(GameObject go, float frameTime = 0.02f)
        {
            // The messages go to any active object, with or without a collider; Unity sends
            // OnMouse messages only to objects whose collider is under the pointer.
            SendMouse(go, "OnMouseEnter");
            SendMouse(go, "OnMouseDown");
            Step(frameTime);
            SendMouse(go, "OnMouseUp");
            SendMouse(go, "OnMouseExit");
        }

        static void SendMouse(GameObject go, string message)
        {
            if (go != null && go.activeInHierarchy)
            {
                SendAll(go, message, null);
            }
        }

        /// <summary>The live objects at the top of the hierarchy, in creation order.</summary>
        public static List<GameObject> Roots()
        {
            return objects.Where(o => !o.destroyed && o.transform.parent == null).ToList();
        }

        // ---------------------------------------------------------------- engine internals

        internal static IEnumerable<GameObject> Live()
        {
            return objects;
        }

        internal static void Register(GameObject go)
        {
            go.order = counter++;
            if (assetBuilding > 0)
            {
                go.isAsset = true;
            }
            else
            {
                objects.Add(go);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            c.order = counter++;
            if (c is MonoBehaviour mb && !c.gameObject.isAsset)
            {
                mb.createdFrame = Frame;
                behaviours.Add(mb);
                if (building == 0 && deferAwake == 0 && c.gameObject.activeInHierarchy)
                {
                    // Awake comes at once, as in Unity, but no OnEnable follows it as it would in
                    // Unity.
                    mb.awoken = true;
                    Send(mb, "Awake", null);
                }
            }
        }

        /// <summary>Awake on every active component below go that has not had it.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (building > 0 || deferAwake > 0 || go.isAsset || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.AllComponents())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Send(mb, "Awake", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void AddCoroutine(Coroutine c)
        {
            coroutines.Add(c);
        }

        internal static void QueueDestroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        internal static Object LoadResource(string path)
        {
            if (resources.TryGetValue(path, out Object found))
            {
                return found;
            }
            if (!loaders.TryGetValue(path, out Func<Object> load))
            {
                return null;
            }
            Object asset = load();
            resources[path] = asset;
            return asset;
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.gameObject != null && !mb.gameObject.destroyed;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return Alive(mb) && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.AllComponents())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Send(mb, message, arg);
                }
            }
        }

        /// <summary>Calls a message method found by name, whatever its access, on the most derived class declaring it.</summary>
        static void Send(MonoBehaviour mb, string message, object arg)
        {
            int count = arg == null ? 0 : 1;
            (Type, string) key = (mb.GetType(), message + count);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == count);
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(mb, count == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine(e);
            Application.Log(e.Message, e.StackTrace, LogType.Exception);
        }

        static bool HasBody(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<Rigidbody2D>() != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>OnTriggerEnter2D to both objects when two boxes start to overlap, one a trigger, one object with a body.</summary>
        static void Physics()
        {
            // Every collider is treated as an axis-aligned box at its object's position: a
            // BoxCollider2D by its size, with no offset, scale or rotation, and any other collider
            // as 1 by 1. Only OnTriggerEnter2D is sent, with none of Unity's stay, exit or
            // collision messages.
            List<(Collider2D col, Vector3 pos, Vector2 size, bool body)> boxes = new List<(Collider2D, Vector3, Vector2, bool)>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.enabled && !col.destroyed)
                    {
                        Vector2 size = col is BoxCollider2D box ? box.size : new Vector2(1, 1);
                        boxes.Add((col, go.transform.position, size, HasBody(go)));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (a.col.gameObject == b.col.gameObject || !(a.col.isTrigger || b.col.isTrigger) || !(a.body || b.body))
                    {
                        continue;
                    }
                    if (Math.Abs(a.pos.x - b.pos.x) < (a.size.x + b.size.x) / 2 && Math.Abs(a.pos.y - b.pos.y) < (a.size.y + b.size.y) / 2)
                    {
                        (Collider2D, Collider2D) pair = (a.col, b.col);
                        now.Add(pair);
                        if (!overlaps.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            overlaps = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                SendAll(a.gameObject, "OnTriggerEnter2D", b);
                SendAll(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queue)
                {
                    if (obj is GameObject go)
                    {
                        if (!go.isAsset)
                        {
                            DestroyNow(go);
                        }
                    }
                    else if (obj is Component c && !(c is Transform) && c.gameObject != null)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
            Sweep();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadSceneNow(name);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            MarkDestroyed(go);
        }

        /// <summary>
        /// The objects are only flagged, so no OnDisable or OnDestroy reaches the destroyed scripts
        /// as it would in Unity; the same holds for objects dropped on a scene load.
        /// </summary>
        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
        }

        static void Sweep()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            overlaps.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
        }

        static void LoadSceneNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Report(new UnityException("Scene '" + name + "' couldn't be loaded: it is not registered"));
                return;
            }
            foreach (GameObject root in Roots())
            {
                if (!root.keepOnLoad)
                {
                    MarkDestroyed(root);
                }
            }
            Sweep();
            ActiveScene = name;
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in Roots())
            {
                AwakeTree(go);
            }
        }
    }

    /// <summary>Instantiate: a deep copy of a game object with its children and components.</summary>
    static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is Material material)
            {
                return new Material(material);
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            Engine.deferAwake++;
            try
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = source.transform.position;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, (Component)pair.Value, map);
                    }
                }
            }
            finally
            {
                Engine.deferAwake--;
            }
            Engine.AwakeTree(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            if (parent != null)
            {
                t.parent = parent.transform;
            }
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            t.forward = source.transform.forward;
            t.eulerAngles = source.transform.eulerAngles;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CopyTree(child.gameObject, copy, map);
            }
            return copy;
        }

        /// <summary>Engine components copy all their state; scripts copy their public serializable fields.</summary>
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            bool engine = source.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Scripts keep only public fields of the types Serializable accepts. Unity
                    // also copies private fields marked SerializeField and fields of classes
                    // marked Serializable; here those stay at the copy's initial values.
                    if (f.IsInitOnly || (!engine && (!f.IsPublic || !Serializable(f.FieldType))))
                    {
                        continue;
                    }
                    object value = f.GetValue(source);
                    if (engine && value is Material m && f.Name == "material")
                    {
                        value = new Material(m);
                    }
                    f.SetValue(copy, CopyValue(value, map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3)
                || t == typeof(Color) || t == typeof(Bounds) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
