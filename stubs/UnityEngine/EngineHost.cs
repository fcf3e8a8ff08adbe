// Stand-in for the Unity engine's player loop: the host that builds scenes, runs frames (Start, Update, coroutines, agents, destroys) and switches scenes.
using System;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Runs a fixed-step imitation of Unity's player loop. Each Frame advances time, moves scene
    /// loads on, sends Start once to each enabled behaviour whose Awake has run and then sends
    /// Update, steps ready coroutines, moves navigation agents, and carries out destroys that have
    /// come due. Build holds Awake and OnEnable back until the outermost build returns, as a scene
    /// load does. Reset puts every static store back to its starting state: objects, caches, time,
    /// input, screen and application flags.
    /// </summary>
    public static class EngineHost
    {
        public const float Step = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string[] scenes = new string[0];
        internal static int activeScene, building;

        // Raised when a LoadSceneAsync activates a scene, after the old scene's objects are gone: the handler builds the new scene's objects.
        public static event Action<int> SceneActivated;

        public static void Reset()
        {
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects.Clear(); coroutines.Clear(); destroys.Clear(); loads.Clear();
            scenes = new string[0];
            activeScene = 0; building = 0;
            SceneActivated = null;
            Resources.cache.Clear();
            Time.t = 0; Time.frameCount = 0; Time.timeScale = 1f; Time.realtimeSinceStartup = 0f; Time.deltaTime = Step;
            Input.mousePosition = Vector3.zero; Input.touches = new Touch[0]; Input.keys.Clear();
            EventSystem.current = null;
            Screen.width = 1280; Screen.height = 720;
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.openedURLs.Clear(); Application.quitCalled = false;
            Random.InitState(1);
        }

        // The live scene objects, for the host to look at what the game made.
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void SetScenes(params string[] names) => scenes = names;
        public static void StartScene(int index) => activeScene = index;

        // Objects made inside get Awake, then OnEnable, only when build returns, in creation order (like a scene load).
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) Wake(go, false);
        }

        // A prefab asset: not in the scene, never updated, kept across scene loads; Instantiate makes live copies.
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++) Frame();
            return done();
        }

        public static void Press(GameObject button, Action handler)
        {
            EventSystem.current.currentSelectedGameObject = button;
            handler();
        }

        public static void Frame()
        {
            Time.deltaTime = Step * Time.timeScale;
            Time.t += Time.deltaTime;
            Time.realtimeSinceStartup += Step;
            Time.frameCount++;
            AdvanceLoads();

            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) behaviours.Add(mb);
            foreach (MonoBehaviour b in behaviours)
                if (!b.startDone && b.awakeDone && Runs(b)) { b.startDone = true; Messages.Send(b, "Start", null); }
            foreach (MonoBehaviour b in behaviours)
                if (b.startDone && Runs(b)) Messages.Send(b, "Update", null);

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.ready) co.Step();
            }
            coroutines.RemoveAll(co => co.done);

            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (NavMeshAgent agent in go.GetComponents<NavMeshAgent>()) agent.Move();

            var due = destroys.FindAll(d => d.due <= Time.t + 1e-6);
            destroys.RemoveAll(d => d.due <= Time.t + 1e-6);
            foreach (var d in due) DestroyNow(d.obj);
            objects.RemoveAll(go => go.destroyed);
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.enabledField && b.gameObject.activeInHierarchy;

        // Loading takes two frames to reach 0.9; then, once activation is allowed, the scene activates at the next frame.
        static void AdvanceLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress goes 0 → 0.45 → 0.9 over two frames and then waits. In Unity the timing
                // depends on real loading work instead.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.45f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    foreach (GameObject go in objects.ToArray())
                        if (go.transform.parent == null && !go.asset && !go.dontDestroy) DestroyNow(go);
                    objects.RemoveAll(go => go.destroyed);
                    activeScene = op.sceneIndex;
                    Build(() => SceneActivated?.Invoke(op.sceneIndex));
                    op.progress = 1f;
                    op.isDone = true;
                    return;
                }
            }
        }

        // Brings a component's lifecycle in line with its state: Awake once, then OnEnable / OnDisable as it turns on or off.
        internal static void Sync(Component c)
        {
            if (!c.awakeDone && c.gameObject.activeInHierarchy)
            {
                c.awakeDone = true;
                Messages.Send(c, "Awake", null);
            }
            bool on = c is Behaviour b && b.enabledField && !c.destroyed && c.gameObject.activeInHierarchy;
            if (on == c.enableSent) return;
            c.enableSent = on;
            Messages.Send(c, on ? "OnEnable" : "OnDisable", null);
        }

        internal static void Wake(GameObject go, bool withChildren)
        {
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed) Sync(c);
            if (withChildren)
                foreach (Transform child in go.transform.children.ToArray())
                    if (child.gameObject.activeInHierarchy) Wake(child.gameObject, true);
        }

        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c.enableSent) { c.enableSent = false; Messages.Send(c, "OnDisable", null); }
            foreach (Transform child in go.transform.children.ToArray()) Sleep(child.gameObject);
        }

        // After SetActive or a parent change: OnEnable/OnDisable down the hierarchy; coroutines of objects turned inactive stop.
        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (!now)
            {
                Sleep(go);
                foreach (Coroutine co in coroutines)
                    if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
            }
            else if (building == 0) Wake(go, true);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                go.transform.parentTransform?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                c.destroyed = true;
                if (c.enableSent) Sync(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            foreach (Coroutine co in coroutines)
                if (!co.owner) co.done = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }
}
