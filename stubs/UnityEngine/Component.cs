// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: lookups, enabled state, coroutines, and message methods found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Components look up lifecycle and message methods by name through reflection, and
    /// StartCoroutine runs an iterator up to its first yield before adding it to the host's
    /// coroutine list, which then resumes it each frame. Turning Behaviour.enabled on or off only
    /// reaches the host, which sends OnEnable or OnDisable, after Awake has run on an active
    /// object.
    /// </summary>
    public class Component : Object
    {
        internal bool awakeDone, startDone, enableSent;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName, null);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (gameObject != null && gameObject.activeInHierarchy && awakeDone) EngineHost.Sync(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!CanRun()) return null;
            return Run((IEnumerator)Messages.Invoke(this, m, value), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in EngineHost.coroutines)
                if (co.owner == (object)this && co.name == methodName) co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines)
                if (co.owner == (object)this) co.done = true;
        }

        bool CanRun()
        {
            if (gameObject != null && gameObject.activeInHierarchy && !destroyed) return true;
            Debug.Log("Coroutine couldn't be started because the game object '" + gameObject?.name + "' is inactive!");
            return false;
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (routine == null || !CanRun()) return null;
            var co = new Coroutine(this, routine, methodName);
            EngineHost.coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    // Message methods (Awake, Update, OnTriggerEnter, coroutine names...) found by name on the runtime type:
    // private ones and base classes' included, the most-derived first; lookups are cached.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<MethodInfo, int> arity = new Dictionary<MethodInfo, int>();
        static readonly Type[] engineBases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(object) };

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = m; arity[m] = m.GetParameters().Length; break; }
            return cache[(type, name)] = found;
        }

        internal static object Invoke(Component c, MethodInfo m, object arg) =>
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arity[m] == 0 ? null : new[] { arg }, null);

        // Calls the message if the component has it; a message method that returns IEnumerator runs as a coroutine.
        // Like Unity, an exception thrown by the message is logged and the host goes on.
        internal static void Send(Component c, string name, object arg)
        {
            MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), name) : null;
            if (m == null) return;
            object r;
            try { r = Invoke(c, m, arg); }
            catch (Exception e) { Debug.Log(e); return; }
            if (r is IEnumerator e2 && c is MonoBehaviour mb) mb.StartCoroutine(e2);
        }
    }
}
