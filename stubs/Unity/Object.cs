// Stand-in for UnityEngine.Object (headless): names, fake null for destroyed objects, Instantiate deep copies, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal string _name = "";

        public string name
        {
            get { Component c = this as Component; return c != null && c.go != null ? c.go._name : _name; }
            set { Component c = this as Component; if (c != null && c.go != null) c.go._name = value; else _name = value; }
        }

        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }

        // Destroyed at the end of the frame (or t seconds later), as Unity does.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Player.pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Player.now + t)); }

        /// <summary>
        /// This stub climbs to the root and keeps the whole hierarchy even when the target is a
        /// child; Unity only warns and does nothing for an object that is not a root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g == null) return;
            Transform t = g.transform;
            while (t._parent != null) t = t._parent;
            t.go.keep = true;
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    // Unity's Instantiate: copy the hierarchy, then its components' serialized fields, remapping references into the copy.
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject g = original as GameObject ?? (original as Component)?.go;
            if (g == null)
            {
                // A plain Object is copied member by member in this stub, so its arrays, lists and
                // other reference fields stay shared with the original; Unity's Instantiate copies
                // their serialized contents.
                Object o = original.ShallowCopy();
                o.destroyed = false;
                o._name = original._name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(g, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, kv.Key.GetType(), typeof(Component));
            copy._name = g._name + "(Clone)";
            copy.transform.lp = g.transform.position;
            copy.transform.lr = g.transform.rotation;
            Player.roots.Add(copy);
            Player.ActivateTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g._name, null);
            c.tag = g.tag;
            c.layer = g.layer;
            c._active = g._active;
            c.transform.CopyFrom(g.transform);
            map[g] = c;
            map[g.transform] = c.transform;
            for (int i = 1; i < g.comps.Count; i++)
            {
                var n = (Component)New(g.comps[i].GetType());
                n.go = c;
                c.comps.Add(n);
                map[g.comps[i]] = n;
            }
            foreach (Transform child in g.transform.children)
            {
                GameObject cc = CopyTree(child.go, map);
                cc.transform._parent = c.transform;
                c.transform.children.Add(cc.transform);
            }
            return c;
        }

        static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // Unity serializes public and [SerializeField] fields of game classes; stand-in classes keep all their state.
        // Delegates (runtime listeners) and [NonSerialized] fields keep what the constructor gave.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Type from, Type stop)
        {
            for (Type t = from; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral || !Serializable(f.FieldType)) continue;
                    if (!standIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // The recursion through arrays and List<> lets nested arrays and lists of lists
            // through; Unity does not serialize those.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if ((object)o != null) { Object n; return map.TryGetValue(o, out n) ? n : o; }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            Array a = v as Array;
            if (a != null)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CloneValue(a.GetValue(i), map), i);
                return r;
            }
            IList l = v as IList;
            if (l != null)
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object x in l) r.Add(CloneValue(x, map));
                return r;
            }
            object c = New(t);
            CopyFields(v, c, map, t, null);
            return c;
        }
    }
}
