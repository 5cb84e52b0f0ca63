// Stand-in for the Unity engine: the scene, the player loop, messages and coroutines, and the calls
// through which a host (the start, the tests) plays the part of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float resumeAt;
            public bool endOfFrame;
        }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Routine> s_routines = new List<Routine>();
        private static readonly List<GameObject> s_toDestroy = new List<GameObject>();
        private static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        private static int s_frame;

        /// <summary>Every line given to Debug.Log, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        public static float FrameTime = 1f / 30f;

        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Unloads the scene (each object gets its OnDisable and OnDestroy) and starts from an empty one
        /// at time zero, with PlayerPrefs read from the given file.
        /// </summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in s_objects.Where(o => o.transform.m_parent == null).ToList())
            {
                DestroyNow(go);
            }
            s_objects.Clear();
            s_routines.Clear();
            s_toDestroy.Clear();
            s_prefabs.Clear();
            s_keysDown.Clear();
            Log.Clear();
            s_frame = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            PlayerPrefs.Open(prefsFile);
        }

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MarkAsset(prefab);
            s_prefabs[path] = prefab;
        }

        internal static GameObject FindPrefab(string path)
        {
            s_prefabs.TryGetValue(path, out GameObject prefab);
            return prefab;
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 0.001f));
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                s_frame++;
                Time.deltaTime = FrameTime;
                Time.time += FrameTime;
                foreach (MonoBehaviour behaviour in LiveBehaviours().Where(b => !b.m_started))
                {
                    if (Alive(behaviour))
                    {
                        behaviour.m_started = true;
                        Send(behaviour, "Start");
                    }
                }
                foreach (MonoBehaviour behaviour in LiveBehaviours().Where(b => b.m_started))
                {
                    if (Alive(behaviour))
                    {
                        Send(behaviour, "Update");
                    }
                }
                foreach (Routine routine in s_routines.Where(r => !r.endOfFrame && r.frame < s_frame && r.resumeAt <= Time.time).ToList())
                {
                    Step(routine);
                }
                foreach (Routine routine in s_routines.Where(r => r.endOfFrame).ToList())
                {
                    Step(routine);
                }
                foreach (GameObject go in s_toDestroy.ToList())
                {
                    DestroyNow(go);
                }
                s_toDestroy.Clear();
                s_keysDown.Clear();
            }
        }

        /// <summary>
        /// The key counts as pressed during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            s_keysDown.Add(key);
        }

        /// <summary>
        /// The application goes to the background (true) or comes back (false). PlayerPrefs are saved
        /// on pause, as on a device.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                Send(behaviour, "OnApplicationPause", paused);
            }
            if (paused)
            {
                PlayerPrefs.Save();
            }
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return s_objects.Where(go => go.activeInHierarchy).ToList();
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            return LiveObjects().SelectMany(go => go.m_components).OfType<MonoBehaviour>().Where(b => b.m_enabled).ToList();
        }

        private static bool Alive(MonoBehaviour behaviour)
        {
            return !behaviour.m_destroyed && behaviour.m_enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static Component Attach(GameObject go, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = go;
            go.m_components.Add(component);
            return component;
        }

        internal static void Reparent(Transform child, Transform parent)
        {
            child.m_parent?.m_children.Remove(child);
            child.m_parent = parent;
            parent?.m_children.Add(child);
            if (parent != null && parent.gameObject.m_isAsset)
            {
                MarkAsset(child.gameObject);
            }
        }

        private static void MarkAsset(GameObject go)
        {
            go.m_isAsset = true;
            s_objects.Remove(go);
            foreach (Transform child in go.transform.m_children)
            {
                MarkAsset(child.gameObject);
            }
        }

        /// <summary>
        /// Brings the messages of a hierarchy in line with its state: Awake on the first activation,
        /// OnEnable and OnDisable as each behaviour becomes active and enabled or stops being so.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (go.m_isAsset || go.m_destroyed)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.m_awoken && go.activeInHierarchy)
                {
                    behaviour.m_awoken = true;
                    Send(behaviour, "Awake");
                }
                bool shouldBeEnabled = go.activeInHierarchy && behaviour.m_enabled && !behaviour.m_destroyed;
                if (shouldBeEnabled && !behaviour.m_onEnabled)
                {
                    behaviour.m_onEnabled = true;
                    Send(behaviour, "OnEnable");
                }
                else if (!shouldBeEnabled && behaviour.m_onEnabled)
                {
                    behaviour.m_onEnabled = false;
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a message on the most derived declaration, public or not, as Unity does. An exception
        /// is logged and the game goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!s_messages.TryGetValue((type, message), out MethodInfo method))
            {
                Type[] argTypes = args.Select(a => a.GetType()).ToArray();
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, argTypes, null);
                }
                s_messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(behaviour, args);
                if (result is IEnumerator routine)
                {
                    StartCoroutine(behaviour, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + type.Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine routine = new Routine { owner = owner, body = body };
            s_routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        private static void Step(Routine routine)
        {
            bool running;
            try
            {
                // A routine whose object went inactive is dropped only when its turn comes to
                // step, so deactivating and reactivating the object before that lets it carry on
                // in this stub, unlike Unity, which stops every coroutine of an object the moment
                // it is deactivated.
                running = !routine.owner.m_destroyed && routine.owner.gameObject.activeInHierarchy && routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log("Exception in coroutine of " + routine.owner.GetType().Name + ": " + e);
                running = false;
            }
            if (!running)
            {
                s_routines.Remove(routine);
                return;
            }
            object wait = routine.body.Current;
            routine.frame = s_frame;
            routine.endOfFrame = wait is WaitForEndOfFrame;
            // Any wait other than WaitForEndOfFrame and WaitForSeconds, including the Coroutine
            // that StartCoroutine returns, resumes on the next frame in this stub, unlike Unity,
            // where yielding a started coroutine waits until that coroutine has finished.
            routine.resumeAt = wait is WaitForSeconds seconds ? Time.time + seconds.m_seconds : 0f;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                s_toDestroy.Add(go);
            }
            else if (obj is Component component)
            {
                // A component is removed at once here and gets no OnDisable or OnDestroy, unlike
                // Unity, which destroys it after the current update loop and calls a behaviour's
                // OnDisable and OnDestroy.
                component.m_gameObject.m_components.Remove(component);
                component.m_destroyed = true;
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.m_destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.m_children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            foreach (MonoBehaviour behaviour in go.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.m_onEnabled)
                {
                    behaviour.m_onEnabled = false;
                    Send(behaviour, "OnDisable");
                }
                if (behaviour.m_awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            go.m_destroyed = true;
            go.m_components.ForEach(c => c.m_destroyed = true);
            Reparent(go.transform, null);
            s_objects.Remove(go);
        }

        /// <summary>
        /// Copies a hierarchy with its components and their serialized fields; references to objects
        /// inside the copied hierarchy point at their copies.
        /// </summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            Vector3 position = parent == null ? source.transform.position : source.transform.localPosition;
            Reparent(clone.transform, parent);
            clone.transform.localPosition = position;
            Refresh(clone);
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.m_activeSelf = source.m_activeSelf;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component component in source.m_components.Where(c => !(c is Transform)))
            {
                map[component] = Attach(clone, component.GetType());
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                Reparent(childClone.transform, clone.transform);
            }
            return clone;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = type.Assembly == engine || field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (serialized && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly)
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other value is shared, not copied: a field holding an instance of a plain
            // serializable class, or a Dictionary, points at the same object in the original and
            // the clone in this stub, unlike Unity's Instantiate, which gives the clone its own
            // copy of a serializable class and leaves fields it cannot serialize at their initial
            // values.
            return value;
        }
    }
}
