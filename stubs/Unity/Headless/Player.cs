// Stand-in for Unity's player loop (headless): scenes, frames, lifecycle messages, coroutines, pointer state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Headless
{
    public static class Player
    {
        public const float Step = 1f / 30f;
        public static event Action Tick;

        public static GameObject PointerTarget;
        public static bool PointerDown, PointerHeld, PointerUp;
        public static Vector3 PointerPosition;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        internal static int frame, building;
        internal static double now;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            Action build;
            // Unity logs an error and loads nothing for a scene it can't find; here an
            // unregistered name throws.
            if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            // Unity's LoadScene takes effect on the next frame; here the old scene is destroyed
            // and the new one built and activated before the call returns.
            foreach (GameObject g in roots.ToArray()) if (!g.keep) DestroyNow(g);
            building++;
            try { build(); }
            finally { building--; }
            foreach (GameObject g in roots.ToArray()) ActivateTree(g);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not registered"); return null; }
            var op = new AsyncOperation { scene = name };
            sceneOps.Add(op);
            return op;
        }

        public static List<GameObject> Roots
        {
            get
            {
                var r = roots.FindAll(g => g.keep);
                r.AddRange(roots.FindAll(g => !g.keep));
                return r;
            }
        }

        public static GameObject Find(string path) { return Walk(Roots, path, false); }

        // The object at a slash path from one of the starting objects (only an active one if asked); null if none.
        internal static GameObject Walk(IEnumerable<GameObject> from, string path, bool active)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in from)
            {
                if (g._name != parts[0]) continue;
                Transform t = g.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = Child(t, parts[i], active);
                if (t != null && (!active || t.go.activeInHierarchy)) return t.go;
            }
            return null;
        }

        // A path part "Name#n" is the n-th child called Name (rows of one prefab share a name);
        // a plain "Name" is the active child of that name, where one is and only an active one is asked.
        static Transform Child(Transform t, string part, bool active)
        {
            int hash = part.LastIndexOf('#'), n;
            // Unity's Transform.Find has no "#n" index; this form exists only in these path
            // lookups.
            if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out n)) return (active ? t.children.Find(c => c.go._name == part && c.go.activeSelf) : null) ?? t.Child(part);
            foreach (Transform c in t) if (c.go._name == part.Substring(0, hash) && --n == 0) return c;
            return null;
        }

        public static void Frame()
        {
            frame++;
            // Time comes from the frame count, exactly Step per frame, not from a measured clock
            // as in Unity.
            now = frame * (double)Step;
            var live = new List<Behaviour>();
            var boxes = new List<BoxCollider>();
            foreach (GameObject g in ActiveObjects())
                foreach (Component c in g.comps.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.awoken && building == 0) Activate(b);
                    if (b != null && b.live) live.Add(b);
                    if (c is BoxCollider) boxes.Add((BoxCollider)c);
                }
            foreach (Behaviour b in live) if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            // No FixedUpdate is sent and no fixed-step loop runs, unlike Unity; of the per-frame
            // messages only Start, Update, LateUpdate and OnGUI are sent.
            foreach (Behaviour b in live) if (b.live && b.started) Send(b, "Update");
            RunCoroutines(false);
            foreach (Behaviour b in live) if (b.live && b is Animator) ((Animator)b).Advance(Time.deltaTime);
            foreach (Behaviour b in live) if (b.live && b.started) Send(b, "LateUpdate");
            try { Tick?.Invoke(); } catch (Exception e) { Debug.LogException(e); }

            var events = new List<EventType>();
            if (PointerDown) events.Add(EventType.MouseDown); else if (PointerHeld) events.Add(EventType.MouseDrag);
            if (PointerUp) events.Add(EventType.MouseUp);
            // Unity sends a Layout event to OnGUI before each of these; here no Layout event is
            // made.
            events.Add(EventType.Repaint);
            foreach (EventType type in events)
            {
                Event.current = new Event { type = type, mousePosition = new Vector2(PointerPosition.x, Screen.height - PointerPosition.y) };
                foreach (Behaviour b in live) if (b.live) Send(b, "OnGUI");
            }
            Event.current = null;

            RunCoroutines(true);
            Physics.Overlaps(boxes);
            EndOfFrame();
        }

        public static void Wait(float seconds)
        {
            // Wait(1) runs ceiling(30 - 0.0001) = 30 frames; the small subtraction keeps float
            // error from adding a frame.
            for (int n = (int)Math.Ceiling(seconds / Step - 1e-4); n > 0; n--) Frame();
        }

        static void EndOfFrame()
        {
            var due = pendingDestroy.FindAll(d => d.Value <= now + 1e-6);
            pendingDestroy.RemoveAll(d => d.Value <= now + 1e-6);
            foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
            while (sceneOps.Count > 0)
            {
                AsyncOperation op = sceneOps[0];
                op.progressValue = 0.9f;
                if (!op.allowSceneActivation) break;
                sceneOps.RemoveAt(0);
                LoadScene(op.scene);
                op.progressValue = 1f;
                op.done = true;
            }
            PollOperations();
            PointerDown = PointerUp = false;
        }

        // A web request in flight is finished here, before the next frame.
        static void PollOperations()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.wait is AsyncOperation) { bool _ = ((AsyncOperation)co.wait).isDone; }
        }

        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) MarkDestroyed(g);
            roots.Clear();
            pendingDestroy.Clear();
            sceneOps.Clear();
            coroutines.Clear();
            Physics.overlaps.Clear();
            Resources.cache.Clear();
            frame = 0;
            now = 0;
            building = 0;
            PointerTarget = null;
            PointerDown = PointerHeld = PointerUp = false;
            PointerPosition = Vector3.zero;
            Event.current = null;
            Random.Reseed();
        }

        public static void Quit()
        {
            List<Behaviour> live = LiveBehaviours();
            foreach (Behaviour b in live) Send(b, "OnApplicationPause", true);
            // Unity then disables and destroys every object, sending OnDisable and OnDestroy; here
            // the objects stay live after these messages.
            foreach (Behaviour b in live) Send(b, "OnApplicationQuit");
            PollOperations();
        }

        // ---- object lifecycle ----

        internal static List<GameObject> ActiveObjects()
        {
            var r = new List<GameObject>();
            foreach (GameObject g in Roots) Walk(g, r);
            return r;
        }
        static void Walk(GameObject g, List<GameObject> r)
        {
            if (!g._active) return;
            r.Add(g);
            foreach (Transform c in g.transform.children.ToArray()) Walk(c.go, r);
        }
        static List<Behaviour> LiveBehaviours()
        {
            var r = new List<Behaviour>();
            foreach (GameObject g in ActiveObjects()) foreach (Component c in g.comps) if (c is Behaviour && ((Behaviour)c).live) r.Add((Behaviour)c);
            return r;
        }
        internal static List<T> All<T>() where T : Component
        {
            var r = new List<T>();
            foreach (GameObject g in ActiveObjects()) r.AddRange(g.GetComponents<T>());
            return r;
        }

        internal static void Activate(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b._enabled && !b.live && !b.destroyed && b.go.activeInHierarchy) { b.live = true; Send(b, "OnEnable"); }
        }

        internal static void ActivateTree(GameObject g)
        {
            if (building > 0 || !g.activeInHierarchy) return;
            foreach (Component c in g.comps.ToArray()) if (c is Behaviour && g.activeInHierarchy) Activate((Behaviour)c);
            foreach (Transform t in g.transform.children.ToArray()) if (t.go._active) ActivateTree(t.go);
        }

        internal static void DeactivateTree(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) Disable(c);
            foreach (Transform t in g.transform.children.ToArray()) DeactivateTree(t.go);
        }
        static void Disable(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null) return;
            if (b.live) { b.live = false; Send(b, "OnDisable"); }
            if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g != null)
            {
                DeactivateTree(g);
                SendOnDestroy(g);
                Transform t = g.transform;
                if (t._parent != null) t._parent.children.Remove(t); else roots.Remove(g);
                MarkDestroyed(g);
            }
            else if (c != null)
            {
                if (c is Transform) return;
                Disable(c);
                if (c is Behaviour && ((Behaviour)c).awoken) Send(c, "OnDestroy");
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }
        static void SendOnDestroy(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) if (c is Behaviour && ((Behaviour)c).awoken) Send(c, "OnDestroy");
            foreach (Transform t in g.transform.children.ToArray()) SendOnDestroy(t.go);
        }
        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.comps)
            {
                c.destroyed = true;
                if (c is Behaviour) ((Behaviour)c).live = false;
            }
            foreach (Transform t in g.transform.children) MarkDestroyed(t.go);
        }

        // Calls a Unity message (any access level, declared on the script or a base class) like Unity does; exceptions are logged.
        internal static void Send(Component c, string message, object arg = null)
        {
            if (!(c is MonoBehaviour)) return;
            var key = new KeyValuePair<Type, string>(c.GetType(), message);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                int n = arg == null ? 0 : 1;
                for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (x.Name == message && x.GetParameters().Length == n && !x.IsGenericMethodDefinition) { m = x; break; }
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            string type = routine.GetType().Name;
            var co = new Coroutine { owner = owner, method = type.StartsWith("<") ? type.Substring(1, type.IndexOf('>') - 1) : type };
            co.stack.Push(routine);
            if (owner.coroutines == null) owner.coroutines = new List<Coroutine>();
            owner.coroutines.RemoveAll(c => c.done);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.wait = y;
                co.frame = frame;
                if (y is WaitForSeconds) co.until = now + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; continue; }
                object w = co.wait;
                bool ready = w is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && co.frame != frame && (w is WaitForSeconds ? now >= co.until - 1e-6
                        : w is Coroutine ? ((Coroutine)w).done
                        : w is AsyncOperation ? ((AsyncOperation)w).isDone : true);
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
