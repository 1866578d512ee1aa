// Stand-in for Unity's engine (UnityEngine): objects, components, messages and the frame loop that the
// player (player/) runs. Written from the calls in src/; no rendering or physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this Object overloads no == operator, so a destroyed object does not compare
    /// equal to null and still answers its members.
    /// </summary>
    public class Object
    {
        string mName = "";
        public virtual string name { get { return mName; } set { mName = value; } }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        /// <summary>
        /// A Component passed here fails the cast. Unity would instead clone that component's
        /// GameObject and return the copied component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Engine.Clone((GameObject)original);
        }

        /// <summary>
        /// Unity removes only the component when given one, and waits until the end of the frame.
        /// This stub destroys the whole GameObject at once, and no OnDestroy is called.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj as GameObject ?? ((Component)obj).gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept, destroyed, inScene;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name = "")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = true;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public bool activeInHierarchy
        {
            get { return inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// A name with slashes is compared as a plain name here. Unity reads it as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy) return;
            foreach (GameObject go in Subtree())
            {
                if (value) Engine.Activate(go); else Engine.Deactivate(go);
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf)
                    foreach (GameObject go in child.gameObject.Subtree()) yield return go;
        }

        /// <summary>Calls the named method, private ones too, on every script of an active object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(mb.GetType(), methodName);
                if (m == null) continue;
                received = true;
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        internal List<KeyValuePair<double, string>> invokes = new List<KeyValuePair<double, string>>();
        internal List<KeyValuePair<IEnumerator, int>> routines = new List<KeyValuePair<IEnumerator, int>>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<double, string>(Engine.now + time, methodName));
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.Value == methodName);
        }

        /// <summary>Runs the routine up to its first yield now; the frames after resume it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // The values a routine yields are never read, so a WaitForSeconds or a nested routine
            // resumes after one frame like any other yield. Unity waits for them.
            if (routine.MoveNext()) routines.Add(new KeyValuePair<IEnumerator, int>(routine, Engine.frameCount));
        }
    }

    /// <summary>
    /// The player's side of the engine: the objects of the loaded scene, the frame loop and scene loading.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Builds the named scene's objects; set by the player.</summary>
        public static Action<string> SceneLoader;
        public static string loadedLevelName = "";
        internal static double now;
        internal static int frameCount;
        static string pendingLevel;
        static int pendingFrame;
        static AsyncOperation pendingAsync;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            return m;
        }

        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            try
            {
                return m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in one script is logged and the frame goes on.
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + mb.GetType().Name + "." + name + ")");
                return null;
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
            if (go.activeInHierarchy) Deactivate(go);
            go.destroyed = true;
            go.inScene = false;
            go.transform.parent = null;
            objects.Remove(go);
        }

        /// <summary>Takes a prefab out of the scene: it is only copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            return go;
        }

        /// <summary>
        /// Only the root's components are copied and the copy gets no children. Unity's Instantiate
        /// copies the whole hierarchy below the original.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.activeSelf = original.activeSelf;
            Transform t = copy.transform;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            Dictionary<Object, Object> map = new Dictionary<Object, Object> { { original, copy }, { original.transform, t } };
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component n = c.Copy();
                n.gameObject = copy;
                if (n is MonoBehaviour mb)
                {
                    mb.awoken = mb.live = mb.started = false;
                    mb.invokes = new List<KeyValuePair<double, string>>();
                    mb.routines = new List<KeyValuePair<IEnumerator, int>>();
                }
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Component n in copy.components)
                for (Type type = n.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(n) is Object o && map.TryGetValue(o, out Object r)) f.SetValue(n, r);
            return copy;
        }

        internal static void RequestLoad(string level, int delay, AsyncOperation async)
        {
            pendingLevel = level;
            pendingFrame = frameCount + delay;
            pendingAsync = async;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void Load(string level)
        {
            foreach (GameObject go in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Destroy(go);
            loadedLevelName = level;
            SceneLoader(level);
        }

        /// <summary>Clears the scene, the input and the clock, as a new start of the game (the prefs stay).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Destroy(go);
            pendingLevel = null;
            now = 0;
            frameCount = 0;
            Input.touches.Clear();
            Input.acceleration = Vector3.zero;
            Application.openedURL = null;
            Application.quitRequested = false;
        }

        static List<MonoBehaviour> Running()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Each(string message, bool enabledOnly = true)
        {
            foreach (MonoBehaviour mb in Running())
                if (mb.gameObject.activeInHierarchy && mb.live && (mb.enabled || !enabledOnly)) Call(mb, message);
        }

        /// <summary>One frame: Awake/OnEnable of new objects, Start, FixedUpdate, Update, Invokes, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            frameCount++;
            now += Time.deltaTime;
            if (pendingAsync != null && pendingFrame <= frameCount) pendingAsync.progress = 1f;
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy) Activate(go);
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started || !mb.live || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            // FixedUpdate runs exactly once per frame here. In Unity the number of calls per frame
            // follows the fixed timestep.
            Each("FixedUpdate");
            Each("Update");
            foreach (MonoBehaviour mb in Running())
            {
                List<KeyValuePair<double, string>> due = mb.invokes.Where(i => i.Key <= now + 1e-4).OrderBy(i => i.Key).ToList();
                foreach (KeyValuePair<double, string> i in due)
                {
                    if (!mb.gameObject.activeInHierarchy || !mb.invokes.Remove(i)) continue;
                    Call(mb, i.Value);
                }
            }
            foreach (MonoBehaviour mb in Running())
                foreach (KeyValuePair<IEnumerator, int> r in mb.routines.Where(r => r.Value < frameCount).ToList())
                {
                    if (!mb.gameObject.activeInHierarchy) break;
                    mb.routines.Remove(r);
                    try
                    {
                        if (r.Key.MoveNext()) mb.routines.Add(new KeyValuePair<IEnumerator, int>(r.Key, frameCount));
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + " coroutine)");
                    }
                }
            Each("LateUpdate");
            if (pendingLevel != null && pendingFrame <= frameCount)
            {
                string level = pendingLevel;
                pendingLevel = null;
                pendingAsync = null;
                Load(level);
            }
        }
    }
}
