// Stand-in for UnityEngine's GameObject, Component, Behaviour and MonoBehaviour (headless; the player loop is in Headless/Player.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool _active = true, keep, asset;
        readonly Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { Player.roots.Add(this); }
        // Not a scene root: a child, a copy being built, or a Resources placeholder.
        internal GameObject(string name, Transform parent)
        {
            _name = name;
            // Every object gets a RectTransform here, where Unity gives a GameObject made with new
            // a plain Transform.
            _transform = new RectTransform();
            _transform.go = this;
            comps.Add(_transform);
            if (parent != null) { _transform._parent = parent; parent.children.Add(_transform); }
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && _active && (_transform._parent != null ? _transform._parent.go.activeInHierarchy : !asset); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            if (!was && activeInHierarchy) Player.ActivateTree(this);
            else if (was && !activeInHierarchy) Player.DeactivateTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Behaviour b = c as Behaviour;
            // Unity runs Awake and OnEnable at once on an active object; while a scene is being
            // built here they wait for LoadScene's ActivateTree or the next Frame.
            if (b != null && activeInHierarchy && Player.building == 0) Player.Activate(b);
            return c;
        }

        // As the prefab would have held it: a missing concrete component is added on first ask.
        public T GetComponent<T>()
        {
            T c;
            if (TryGetComponent(out c)) return c;
            Type t = typeof(T);
            // Unity's GetComponent returns null for a missing component; here a concrete component
            // type is added and returned instead, and only non-Component, abstract or bare
            // MonoBehaviour types give default.
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(MonoBehaviour)) return c;
            return (T)(object)AddComponent(t);
        }
        // Looks only; never adds.
        public bool TryGetComponent<T>(out T component)
        {
            foreach (Component c in comps) if (c is T) { component = (T)(object)c; return true; }
            component = default(T);
            return false;
        }
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (Component c in comps) if (c is T) r.Add((T)(object)c);
            return r.ToArray();
        }
        // This object and its active descendants; never adds.
        public T[] GetComponentsInChildren<T>()
        {
            var r = new List<T>();
            Collect(this, r);
            return r.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> r)
        {
            r.AddRange(g.GetComponents<T>());
            foreach (Transform c in g._transform.children) if (c.go._active) Collect(c.go, r);
        }

        // A live active object by name, or by slash path ("UICanvas/UIFewBlackBG"); null if none.
        public static GameObject Find(string name) { return Player.Walk(Player.ActiveObjects(), name, true); }
    }

    public abstract class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public abstract class Behaviour : Component
    {
        internal bool _enabled = true;
        // awoken: Awake ran; live: OnEnable ran and OnDisable has not; started: Start ran.
        [NonSerialized] internal bool awoken, live, started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (value) { if (awoken && go != null && go.activeInHierarchy) Player.Activate(this); }
                else if (live) { live = false; Player.Send(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal List<Coroutine> coroutines;

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(string methodName)
        {
            // Unity stops only coroutines started with the string overload of StartCoroutine; here
            // any coroutine whose iterator method has this name is stopped.
            if (coroutines != null) foreach (Coroutine c in coroutines) if (c.method == methodName) c.done = true;
        }
        public void StopAllCoroutines()
        {
            if (coroutines != null) foreach (Coroutine c in coroutines) c.done = true;
            coroutines = null;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool done;
        internal float progressValue;
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get { return progressValue; } }
        public virtual bool isDone { get { return done; } }
    }
}
