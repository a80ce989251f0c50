// Stand-in for the Unity engine's player loop (not Unity's code): the live objects, scene loads,
// Awake/Start/Update and the other messages, Invoke, coroutines and Destroy at the end of the frame.
// The player (examples/Player) registers scenes and prefabs here and runs the frames; tests call Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> PendingAwake = new List<MonoBehaviour>();
        private static readonly List<Object> DestroyQueue = new List<Object>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Tuple<MonoBehaviour, string, float>> Invokes = new List<Tuple<MonoBehaviour, string, float>>();
        private static readonly List<Action> Posted = new List<Action>();
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> MethodCache = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        private static int _building;
        private static string _pendingScene;

        /// <summary>Where the stand-ins print what they do.</summary>
        public static TextWriter Out = Console.Out;

        /// <summary>Exceptions thrown by scripts; Unity logs them and goes on, and so does the stand-in.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static int FrameCount { get; private set; }

        public static string CurrentScene { get; private set; }

        public static string DataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PLAYER_DATA");
                return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData") : path;
            }
        }

        public static void Print(string line)
        {
            Out.WriteLine(line);
        }

        public static void RegisterScene(string name, Action build)
        {
            Scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Prefabs[path] = GameObject.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1), build);
        }

        internal static GameObject GetPrefab(string path)
        {
            GameObject prefab;
            return Prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }

        /// <summary>Every live object of the world, roots and children, in creation order.</summary>
        public static IEnumerable<GameObject> All
        {
            get { return Objects.ToList(); }
        }

        /// <summary>Runs a scene's or a prefab's builder; Awake runs once the whole hierarchy exists.</summary>
        public static void Build(Action build)
        {
            _building++;
            try
            {
                build();
            }
            finally
            {
                _building--;
            }
            if (_building == 0)
            {
                var pending = PendingAwake.ToList();
                PendingAwake.Clear();
                foreach (var behaviour in pending)
                    if (!behaviour.IsDestroyed && behaviour.gameObject.activeInHierarchy)
                        Awake(behaviour);
            }
        }

        internal static void OnComponentAdded(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null)
                return;
            Behaviours.Add(behaviour);
            if (_building > 0)
                PendingAwake.Add(behaviour);
            else if (behaviour.gameObject.activeInHierarchy)
                Awake(behaviour);
        }

        internal static void OnActivated(GameObject go)
        {
            if (_building > 0)
                return;
            foreach (var behaviour in go.GetComponentsInChildren<MonoBehaviour>().ToList())
                if (!behaviour.Awoken)
                    Awake(behaviour);
        }

        private static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.Awoken)
                return;
            behaviour.Awoken = true;
            Call(behaviour, "Awake", new object[0]);
        }

        /// <summary>Calls a message method found by name on the most derived type, public or not.</summary>
        internal static object Call(object target, string methodName, object[] args)
        {
            var method = FindMethod(target.GetType(), methodName, args.Length);
            if (method == null && args.Length > 0)
            {
                method = FindMethod(target.GetType(), methodName, 0);
                args = new object[0];
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        public static void Report(Exception e)
        {
            Exceptions.Add(e);
            Print("[Exception] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = Tuple.Create(type, name, argCount);
            MethodInfo found;
            if (MethodCache.TryGetValue(key, out found))
                return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsAbstract);
            MethodCache[key] = found;
            return found;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !DestroyQueue.Contains(obj))
                DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            var component = obj as Component;
            if (component != null && !(component is Transform))
            {
                Dispose(component);
                component.gameObject.Components.Remove(component);
                return;
            }
            var go = obj as GameObject ?? component.gameObject;
            var subtree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            foreach (var c in subtree.SelectMany(o => o.Components).ToList())
                if (!c.IsDestroyed)
                    Dispose(c);
            foreach (var child in subtree)
            {
                child.IsDestroyed = true;
                Objects.Remove(child);
            }
            go.transform.parent = null;
        }

        private static void Dispose(Component c)
        {
            var behaviour = c as MonoBehaviour;
            if (behaviour != null && behaviour.Awoken)
                Call(behaviour, "OnDestroy", new object[0]);
            c.IsDestroyed = true;
            if (behaviour != null)
                Behaviours.Remove(behaviour);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = owner, Routine = routine };
            Step(coroutine);
            if (!coroutine.Done)
                Coroutines.Add(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.Routine.MoveNext())
                {
                    coroutine.Done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.Done = true;
                Report(e);
                return;
            }
            var current = coroutine.Routine.Current;
            coroutine.Waiting = current;
            coroutine.ResumeFrame = FrameCount + 1;
            var wait = current as WaitForSeconds;
            if (wait != null)
                coroutine.ResumeTime = Time.time + wait.Seconds;
        }

        private static bool Ready(Coroutine coroutine)
        {
            if (coroutine.Waiting is WaitForSeconds)
                return Time.time >= coroutine.ResumeTime;
            var www = coroutine.Waiting as WWW;
            if (www != null)
                return www.isDone;
            var inner = coroutine.Waiting as Coroutine;
            if (inner != null)
                return inner.Done;
            var operation = coroutine.Waiting as AsyncOperation;
            if (operation != null)
                return operation.isDone;
            return FrameCount >= coroutine.ResumeFrame;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            Invokes.Add(Tuple.Create(owner, methodName, Time.time + time));
        }

        /// <summary>Runs an action at the start of the next frame (the stand-ins' asynchronous answers).</summary>
        public static void Post(Action action)
        {
            Posted.Add(action);
        }

        internal static AsyncOperation LoadScene(string sceneName)
        {
            if (!Scenes.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            _pendingScene = sceneName;
            return new AsyncOperation(sceneName);
        }

        private static void DoLoadScene(string sceneName)
        {
            foreach (var root in Objects.Where(o => o.transform.parent == null && !o.KeptOnLoad).ToList())
                if (!root.IsDestroyed)
                    DestroyNow(root);
            CurrentScene = sceneName;
            Build(Scenes[sceneName]);
            var index = Scenes.Keys.ToList().IndexOf(sceneName);
            foreach (var behaviour in Behaviours.ToList())
                if (!behaviour.IsDestroyed && behaviour.Awoken)
                    Call(behaviour, "OnLevelWasLoaded", new object[] { index });
            AsyncOperation.Loaded(sceneName);
        }

        /// <summary>One frame: posted answers, a pending scene load, Start, Update, LateUpdate, Invoke, coroutines, then the destroys.</summary>
        public static void Frame(float deltaTime)
        {
            FrameCount++;
            Time.Advance(deltaTime);
            var posted = Posted.ToList();
            Posted.Clear();
            foreach (var action in posted)
                Guard(action);
            if (_pendingScene != null)
            {
                var scene = _pendingScene;
                _pendingScene = null;
                DoLoadScene(scene);
            }
            // A frame here sends no FixedUpdate, unlike Unity's loop, which also runs the physics
            // steps each frame.
            for (var pass = 0; pass < 3; pass++)
                foreach (var behaviour in Live().Where(b => !b.Started).ToList())
                {
                    if (!behaviour.Started && Runs(behaviour))
                    {
                        behaviour.Started = true;
                        Call(behaviour, "Start", new object[0]);
                    }
                }
            foreach (var behaviour in Live().Where(b => b.Started).ToList())
                if (Runs(behaviour))
                    Call(behaviour, "Update", new object[0]);
            foreach (var behaviour in Live().Where(b => b.Started).ToList())
                if (Runs(behaviour))
                    Call(behaviour, "LateUpdate", new object[0]);
            foreach (var invoke in Invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                Invokes.Remove(invoke);
                if (!invoke.Item1.IsDestroyed)
                    Call(invoke.Item1, invoke.Item2, new object[0]);
            }
            // Coroutines resume here after LateUpdate. In Unity, a coroutine waiting on null,
            // WaitForSeconds, WWW or another coroutine resumes after Update but before LateUpdate,
            // so a LateUpdate here already sees the coroutine's work from the frame before.
            foreach (var coroutine in Coroutines.ToList())
            {
                // Only a destroyed owner ends a coroutine in this stub, so a coroutine on a
                // deactivated GameObject keeps stepping. Unity stops a behaviour's coroutines when
                // its GameObject is deactivated.
                if (coroutine.Owner.IsDestroyed)
                    coroutine.Done = true;
                else if (!coroutine.Done && Ready(coroutine))
                    Step(coroutine);
                if (coroutine.Done)
                    Coroutines.Remove(coroutine);
            }
            var queue = DestroyQueue.ToList();
            DestroyQueue.Clear();
            foreach (var obj in queue)
                DestroyNow(obj);
            Input.EndFrame();
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return Behaviours.Where(b => !b.IsDestroyed && b.Awoken);
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.IsDestroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Loads a scene the way the first scene of a build starts, and runs its first frame.</summary>
        public static void Start(string sceneName)
        {
            LoadScene(sceneName);
            Frame(0f);
        }

        /// <summary>A fresh world for tests: every object destroyed, nothing pending, settings re-read.</summary>
        public static void Reset()
        {
            // An OnDestroy may make a new object (a singleton asked for); it goes too, in a later pass.
            for (var pass = 0; pass < 10 && Objects.Any(go => !go.IsDestroyed && go.transform.parent == null); pass++)
                foreach (var go in Objects.ToList())
                    if (!go.IsDestroyed && go.transform.parent == null)
                        DestroyNow(go);
            Objects.Clear();
            Behaviours.Clear();
            PendingAwake.Clear();
            DestroyQueue.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Posted.Clear();
            Exceptions.Clear();
            _pendingScene = null;
            _building = 0;
            CurrentScene = null;
            FrameCount = 0;
            Time.Reset();
            Input.EndFrame();
            PlayerPrefs.Reload();
            ResetHooks?.Invoke();
        }

        /// <summary>Stand-ins of outside services forget their state here.</summary>
        public static event Action ResetHooks;
    }
}
