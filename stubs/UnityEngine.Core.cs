// Stand-in for the Unity engine's object model (not Unity itself): objects, components, the
// transform tree, active state, MonoBehaviour messages called by reflection, coroutines and the
// frame loop that the host (example/ or a test) drives through Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The copy keeps its source's name, where Unity names the copied root object with a
        /// (Clone) suffix.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            foreach (var pair in map)
            {
                if (pair.Value is Component c)
                {
                    foreach (var field in AllFields(c.GetType()))
                    {
                        object value = field.GetValue(c);
                        if (value is Object o && map.ContainsKey(o)) field.SetValue(c, map[o]);
                        else if (value is Events.UnityEventBase) field.SetValue(c, Activator.CreateInstance(value.GetType()));
                    }
                }
            }
            Engine.Awaken(copy);
            return original is GameObject ? copy as T : map[original] as T;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
            {
                // The clone is a shallow field copy, so a list or array field is shared with the
                // original and private fields keep their values, whereas Unity gives the clone its
                // own copy of the serialized fields only.
                var clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.ResetState();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
        }

        /// <summary>
        /// Only a GameObject is handled, deactivated and detached at once with no OnDestroy; a
        /// Component passed here stays, whereas Unity removes it and destroys at the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.SetActive(false);
                go.transform.SetParent(null);
                Engine.roots.Remove(go);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            Engine.kept.Add(obj as GameObject ?? (obj as Component).gameObject);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform, while in Unity a new GameObject has a plain
            // Transform.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            Engine.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } internal set { activeSelf_ = value; } }
        public bool activeInHierarchy { get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == activeSelf_) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.building) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children)
                if (includeInactive || child.gameObject.activeInHierarchy) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>An active object of the loaded scene by name, or by a path such as "A/B".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (var go in Engine.AllObjects(false))
            {
                if (go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                bool fits = true;
                for (int i = path.Length - 2; i >= 0 && fits; i--)
                {
                    t = t.parent;
                    fits = t != null && t.name == path[i];
                }
                if (fits) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that no object has, defined or not, gives null; Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.AllObjects(false).FirstOrDefault(g => g.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public override string ToString() { return gameObject.name + " (" + GetType().FullName + ")"; }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parent == null ? Engine.roots.IndexOf(gameObject) : parent.children.IndexOf(this); }

        /// <summary>
        /// Moving an object under an inactive parent, or out of one, sends no OnEnable or OnDisable
        /// here, though Unity sends them when activeInHierarchy changes.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this); else Engine.roots.Add(gameObject);
        }

        /// <summary>A direct child by name, or a path of child names.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken) mb.Send(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waitUntil;
        internal int readyFrame;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void ResetState() { awoken = false; started = false; }

        /// <summary>Calls the message the way Unity does: the most derived method of that name, of any access.</summary>
        internal void Send(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try { m.Invoke(this, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    return;
                }
            }
        }

        /// <summary>
        /// This starts even on an inactive object, where Unity refuses with an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
    }

    /// <summary>
    /// The engine's loop, driven by the host: Frame() advances scaled time by a fixed step, calls
    /// Start on new behaviours, Update on all, then runs the coroutines that are due.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> kept = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        public static int frameCount;

        /// <summary>Every object of the scene, depth first, the inactive ones too when asked.</summary>
        public static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            return roots.ToList().SelectMany(r => Walk(r, includeInactive));
        }

        static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeSelf) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (var g in Walk(child.gameObject, includeInactive)) yield return g;
        }

        /// <summary>Builds objects without waking them, then wakes what is active, as a scene load does.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); } finally { building = false; }
            foreach (var root in roots.ToList()) Awaken(root);
        }

        internal static void Awaken(GameObject go)
        {
            if (go.activeInHierarchy) ActiveChanged(go, true);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.Send("Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Send("OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active) Wake(mb);
                else if (mb.awoken && mb.enabled)
                {
                    mb.Send("OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        /// <summary>Removes the scene's objects (not those kept on load) and every pending coroutine.</summary>
        public static void Clear()
        {
            foreach (var go in roots.ToList())
                if (!kept.Contains(go)) Object.Destroy(go);
            roots = roots.Where(kept.Contains).ToList();
            coroutines.Clear();
        }

        public static void Frame()
        {
            frameCount++;
            // Time advances by a fixed 1/60 second times timeScale each frame, whatever real time
            // passes, unlike Unity's measured frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;
            var live = AllObjects(false).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
            foreach (var mb in live.Where(m => !m.started))
            {
                mb.started = true;
                mb.Send("Start");
            }
            foreach (var mb in live) if (mb.isActiveAndEnabled) mb.Send("Update");
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && c.readyFrame <= frameCount && c.waitUntil <= Time.time) Step(c);
            SceneManagement.SceneManager.Advance();
            Input.EndFrame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.readyFrame = frameCount + 1;
            // Any yielded value other than WaitForSeconds waits one frame, so yielding a Coroutine
            // or another IEnumerator does not wait for it to finish as Unity does.
            c.waitUntil = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        /// <summary>The OnApplicationQuit message to every active behaviour, as when the player quits.</summary>
        public static void Quit()
        {
            foreach (var mb in AllObjects(false).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) mb.Send("OnApplicationQuit");
        }
    }
}
