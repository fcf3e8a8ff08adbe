// Stand-in for the Unity engine's base object: UnityEngine.Object with Unity's null, Destroy, Instantiate, and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value ?? ""; }

        // Unity's null: a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a.destroyed;
            if (an) return b.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj) EngineHost.destroys.Add((obj, Time.t + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // For a component, or for an object under a parent, this stub marks its root as kept.
            // Unity applies DontDestroyOnLoad only to root objects and warns when given any other.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) return t;
            }
            return null;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a GameObject nor a component becomes a shallow copy here:
            // it keeps the original's name and shares its reference fields. Unity makes an
            // independent copy and appends "(Clone)" to its name.
            if (source == null) return (T)original.MemberwiseClone();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyObjects(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            if (copy.activeInHierarchy && EngineHost.building == 0) EngineHost.Wake(copy, true);
            return (T)map[original];
        }

        // Creates the copy's objects and blank components (no lifecycle yet), recording source -> copy.
        static GameObject CopyObjects(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.SetActiveQuiet(src.activeSelf);
            if (src.transform is RectTransform) go.AddComponentQuiet(typeof(RectTransform));
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponentQuiet(c.GetType());
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyObjects(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static readonly Type[] bookkeeping = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            }
            if (src is Behaviour sb) ((Behaviour)dst).enabledField = sb.enabledField;
            for (Type t = src.GetType(); Array.IndexOf(bookkeeping, t) < 0 && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (v == null || v is string || v is Object || v is Array || f.FieldType.IsValueType || IsList(v))
                        f.SetValue(dst, Map(v, map));
                    // Other references (dictionaries, delegates, plain objects) keep the copy's own initial value, as Unity's serializer would.
                }
        }

        static bool IsList(object v) => v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>);

        static object Map(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
                return n;
            }
            if (v != null && IsList(v))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) n.Add(Map(e, map));
                return n;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
