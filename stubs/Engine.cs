// The player loop of the Unity stand-in: what Unity does between the game's scripts. It keeps the
// scene's objects, sends the lifecycle messages, steps the physics, runs Invoke and coroutines,
// loads scenes from the builders the host registers, and takes the host's key presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static bool building;

        // Set by Application.Quit.
        public static bool QuitRequested;

        public static string ActiveScene { get; private set; }

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static IReadOnlyList<Component> ComponentsOf(GameObject go)
        {
            return go.components;
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs
        {
            get { return PlayerPrefs.values; }
        }

        // The first scene registered has build index 0.
        public static void RegisterScene(string name, Action build)
        {
            if (!builders.ContainsKey(name))
            {
                sceneNames.Add(name);
            }
            builders[name] = build;
        }

        internal static string SceneName(int buildIndex)
        {
            return sceneNames[buildIndex];
        }

        public static void UsePrefsFile(string path)
        {
            PlayerPrefs.Load(path);
        }

        public static void PressKey(KeyCode key)
        {
            Input.down.Add(key);
        }

        // A prefab: kept out of the scene, so it gets no messages and no physics; copies do.
        public static void MakeAsset(GameObject prefab)
        {
            foreach (Component component in Tree(prefab))
            {
                component.gameObject.asset = true;
                objects.Remove(component.gameObject);
            }
        }

        // A fresh start for a test: no scene, prefs in memory, time at zero.
        public static void Reset()
        {
            Unload();
            loads.Clear();
            PlayerPrefs.file = null;
            PlayerPrefs.values.Clear();
            Input.down.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Time.realtimeSinceStartup = 0;
            QuitRequested = false;
            AudioListener.pause = false;
            Advertisement.Viewer = ShowResult.Finished;
        }

        static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (ReferenceEquals(go.transform.parent, null))
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            overlaps.Clear();
        }

        // Destroys the old scene's objects, runs the builder, then wakes what it made.
        public static void LoadScene(string name)
        {
            // The new scene is in place as soon as this call returns, so code after it already
            // sees the builder's objects; in Unity a scene load started this way finishes only at
            // the next frame.
            Unload();
            ActiveScene = name;
            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (ReferenceEquals(go.transform.parent, null))
                {
                    RefreshTree(go);
                }
            }
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation(name);
            loads.Add(operation);
            return operation;
        }

        // One frame of 0.02 s: Start, FixedUpdate and physics (not while paused), Update, Invoke,
        // coroutines, scene loads, then the destroys that are due.
        public static void Frame()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.live && !script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, followed by one physics step of
            // Time.deltaTime, whereas Unity runs it zero, one or several times per frame to keep a
            // fixed physics timestep.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour script in Scripts())
                {
                    if (script.live && script.started)
                    {
                        Send(script, "FixedUpdate");
                    }
                }
                StepPhysics(Time.deltaTime);
            }
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.live && script.started)
                {
                    Send(script, "Update");
                }
            }
            RunInvokes();
            RunCoroutines();
            RunLoads();
            RunDestroys();
            Input.down.Clear();
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.Step;
            Time.frameCount++;
        }

        // The editor's gizmo pass.
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.gameObject.activeInHierarchy && script.enabled)
                {
                    Send(script, "OnDrawGizmos");
                }
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour script)
                    {
                        scripts.Add(script);
                    }
                }
            }
            return scripts;
        }

        static List<Component> Tree(GameObject root)
        {
            List<Component> all = new List<Component>(root.components);
            foreach (Transform child in root.transform.children.ToArray())
            {
                all.AddRange(Tree(child.gameObject));
            }
            return all;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        // Sends Awake the first time the object is active, and OnEnable or OnDisable when the
        // script's live state (object active and script enabled) changes.
        internal static void Refresh(MonoBehaviour script)
        {
            GameObject go = script.gameObject;
            if (building || ReferenceEquals(go, null) || go.asset || script.destroyed)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            if (active && !script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            bool live = active && script.enabled && !script.destroyed;
            if (live != script.live)
            {
                script.live = live;
                Send(script, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (Component component in Tree(root))
            {
                if (component is MonoBehaviour script)
                {
                    Refresh(script);
                }
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            destroys.Add((target, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach ((Object target, float at) entry in destroys.ToArray())
            {
                if (entry.at <= Time.time + 0.0001f)
                {
                    destroys.Remove(entry);
                    if (entry.target is GameObject go)
                    {
                        DestroyNow(go);
                    }
                    else if (entry.target is Component component)
                    {
                        // A component destroyed on its own is simply dropped here, with no
                        // OnDisable or OnDestroy sent to it, unlike Unity, which sends both to a
                        // destroyed script.
                        component.destroyed = true;
                        component.gameObject.components.Remove(component);
                    }
                }
            }
        }

        static void DestroyNow(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            List<Component> all = Tree(root);
            foreach (Component component in all)
            {
                if (component is MonoBehaviour script && script.live)
                {
                    script.live = false;
                    Send(script, "OnDisable");
                }
            }
            foreach (Component component in all)
            {
                if (component is MonoBehaviour script && script.awoken)
                {
                    Send(script, "OnDestroy");
                }
            }
            foreach (Component component in all)
            {
                component.destroyed = true;
                component.gameObject.destroyed = true;
                objects.Remove(component.gameObject);
            }
            root.transform.Reparent(null, true);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.time + delay));
        }

        static void RunInvokes()
        {
            foreach ((MonoBehaviour owner, string method, float at) call in invokes.ToArray())
            {
                if (call.at <= Time.time + 0.0001f)
                {
                    invokes.Remove(call);
                    if (!call.owner.destroyed)
                    {
                        Send(call.owner, call.method);
                    }
                }
            }
        }

        // Runs the routine to its first yield at once, as Unity does.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            coroutines.RemoveAll(c => c.routine == routine);
        }

        static void Advance(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, coroutine.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.waitFor = coroutine.routine.Current;
            coroutine.frame = Time.frameCount;
            if (coroutine.waitFor is WaitForSeconds wait)
            {
                coroutine.resumeAt = Time.time + wait.seconds;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutines.Contains(coroutine))
                {
                    continue;
                }
                // Only WaitForSeconds and AsyncOperation are waited on specially; any other
                // yielded value, such as a nested IEnumerator or Coroutine, resumes on the next
                // frame here, whereas Unity waits until the nested routine finishes.
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.waitFor is WaitForSeconds ? coroutine.resumeAt <= Time.time + 0.0001f
                    : coroutine.waitFor is AsyncOperation operation ? operation.isDone
                    : coroutine.frame < Time.frameCount)
                {
                    Advance(coroutine);
                }
            }
        }

        // Progress rises to 0.9 over three frames and stays there until activation is allowed.
        static void RunLoads()
        {
            foreach (AsyncOperation operation in loads.ToArray())
            {
                operation.progress = Math.Min(operation.progress + 0.3f, 0.9f);
                if (operation.progress >= 0.9f && operation.allowSceneActivation)
                {
                    loads.Remove(operation);
                    LoadScene(operation.scene);
                    operation.progress = 1;
                    operation.isDone = true;
                }
            }
        }

        static void StepPhysics(float deltaTime)
        {
            GameObject[] scene = objects.ToArray();
            foreach (GameObject go in scene)
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic && go.activeInHierarchy)
                {
                    // Bodies only move at their current velocity, with no gravity, drag or
                    // collision response, so here they pass through each other, unlike Unity's
                    // physics.
                    go.transform.position = go.transform.position + body.velocity * deltaTime;
                }
            }
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in scene)
            {
                if (go.activeInHierarchy)
                {
                    colliders.AddRange(go.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two overlapping colliders on different objects raise messages here, even
                    // if neither object has a Rigidbody; Unity sends trigger and collision
                    // messages only when at least one of them has a Rigidbody.
                    if (a.gameObject != b.gameObject && Overlap(a, b))
                    {
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = overlaps;
            overlaps = now;
            foreach ((Collider a, Collider b) pair in now)
            {
                if (!before.Contains(pair))
                {
                    Contact(pair.a, pair.b, true);
                }
            }
            foreach ((Collider a, Collider b) pair in before)
            {
                if (!now.Contains(pair) && pair.a.gameObject.activeInHierarchy && pair.b.gameObject.activeInHierarchy)
                {
                    Contact(pair.a, pair.b, false);
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            // Every collider is tested as an axis-aligned box from its Min and Max, whatever its
            // shape, so round or rotated colliders touch here where in Unity they would not.
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        // Both objects hear of it: as a trigger if either collider is one, else as a collision.
        static void Contact(Collider a, Collider b, bool enter)
        {
            // Only OnTriggerEnter, OnTriggerExit and OnCollisionEnter are ever sent; Unity also
            // sends OnTriggerStay, OnCollisionStay and OnCollisionExit.
            if (a.isTrigger || b.isTrigger)
            {
                string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
                SendAll(a.gameObject, message, b);
                SendAll(b.gameObject, message, a);
            }
            else if (enter)
            {
                Vector3 relative = Velocity(a) - Velocity(b);
                SendAll(a.gameObject, "OnCollisionEnter", new Collision(relative));
                SendAll(b.gameObject, "OnCollisionEnter", new Collision(-relative));
            }
        }

        static Vector3 Velocity(Collider collider)
        {
            Rigidbody body = collider.GetComponent<Rigidbody>();
            return body != null && !body.isKinematic ? body.velocity : Vector3.zero;
        }

        internal static void SendAll(GameObject go, string message, params object[] args)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour script && script.awoken && !script.destroyed)
                {
                    Send(script, message, args);
                }
            }
        }

        // Calls the script's method of that name, public or not; an exception is printed, as Unity
        // logs it, and the game goes on.
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            Type type = script.GetType();
            // The lookup keys on the argument count, so an OnCollisionEnter declared without its
            // Collision parameter is never called here, though Unity calls that form too.
            if (!methods.TryGetValue((type, message, args.Length), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[(type, message, args.Length)] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(script, args);
                }
                catch (TargetInvocationException e)
                {
                    Report(e.InnerException, type.Name + "." + message);
                }
            }
        }

        public static void Report(Exception e, string where)
        {
            string trace = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ") " + trace);
        }
    }
}
