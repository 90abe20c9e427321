// Stand-in for the Unity player loop, coroutines, time and scene loading. The console host (and
// the tests) drive it with Engine.Step: each frame runs fixed steps with trigger checks, Update,
// coroutines, LateUpdate and OnGUI, sending the messages by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal class SceneData
    {
        internal static readonly SceneData DontDestroy = new SceneData(-1) { awake = true };

        internal readonly int index;
        internal bool awake;

        internal SceneData(int index)
        {
            this.index = index;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int readyFrame;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly Queue<Action> sceneOps = new Queue<Action>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static SceneData activeScene;
        internal static SceneData TargetScene;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double fixedTime;

        /// <summary>The host's part: ends the running game, every object and pending load
        /// included, so that a new one can start.</summary>
        public static void Reset()
        {
            sceneOps.Clear();
            pendingDestroy.Clear();
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.Live).ToArray())
                DestroyNow(go);
            loadedScenes.Clear();
            Time.timeScale = 1f;
        }

        /// <summary>Runs frames of FrameTime real seconds until the given time has passed.</summary>
        public static void Step(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame()
        {
            while (sceneOps.Count > 0)
                sceneOps.Dequeue()();

            Time.frameCount++;
            Time.realtimeSinceStartup += FrameTime;
            float delta = FrameTime * Time.timeScale;
            Time.now += delta;
            RunStarts();

            while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Simulate();
            }

            Time.deltaTime = delta;
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.stopped && c.readyFrame < Time.frameCount && Time.now >= c.resumeAt - 1e-6)
                    Advance(c);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");

            foreach (KeyValuePair<Object, double> pending in pendingDestroy.ToArray())
                if (pending.Value <= Time.now)
                {
                    pendingDestroy.Remove(pending);
                    DestroyNow(pending.Key);
                }
        }

        /// <summary>Sends a message with arguments to every active behaviour, as the engine does
        /// for application focus.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.gameObject.Live && b.isActiveAndEnabled)
                    Send(b, message, args);
        }

        /// <summary>Sends a message to every behaviour on one object, as the event system does.</summary>
        public static void SendMessage(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed && b.awoken)
                    Send(b, message, args);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(go => go.Live).ToArray();
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length && !m.IsGenericMethod);
                methods[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed)
                    b.Refresh(go.Live && go.activeInHierarchy);
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && !b.destroyed && b.gameObject.Live && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool running;
            try
            {
                running = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                running = false;
            }
            if (!running || c.stopped)
            {
                c.stopped = true;
                coroutines.Remove(c);
                return;
            }
            c.readyFrame = Time.frameCount;
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner).ToArray())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is Component component && !(obj is Transform))
            {
                (component as MonoBehaviour)?.Refresh(false);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                behaviours.Remove(component as MonoBehaviour);
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null)
            {
                obj.destroyed = true;
                return;
            }
            List<GameObject> tree = go.Tree().ToList();
            foreach (GameObject g in tree)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    b.Refresh(false);
            go.transform.parent?.children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components)
                    c.destroyed = true;
                g.destroyed = true;
                objects.Remove(g);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void Load(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.rootScene != null && o.rootScene != SceneData.DontDestroy).ToArray())
                    DestroyNow(go);
                loadedScenes.Clear();
            }
            var scene = new SceneData(index);
            loadedScenes.Add(scene);
            if (mode == LoadSceneMode.Single)
                activeScene = scene;
            TargetScene = scene;
            builders[index]();
            scene.awake = true;
            foreach (GameObject go in objects.Where(o => o.rootScene == scene && o.transform.parent == null).ToArray())
                Refresh(go);
            TargetScene = activeScene;
        }

        internal static void Unload(int index)
        {
            SceneData scene = loadedScenes.FirstOrDefault(s => s.index == index);
            if (scene == null)
                return;
            foreach (GameObject go in objects.Where(o => o.rootScene == scene && o.transform.parent == null).ToArray())
                DestroyNow(go);
            loadedScenes.Remove(scene);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal SceneData data;

        public int buildIndex
        {
            get { return data == null ? -1 : data.index; }
        }

        public bool isLoaded
        {
            get { return data != null && Engine.loadedScenes.Contains(data); }
        }
    }

    /// <summary>Scenes are builders the host registers by build index; a load runs at the start
    /// of the next frame, as in Unity.</summary>
    public static class SceneManager
    {
        public static void AddToBuild(int buildIndex, Action builder)
        {
            Engine.builders[buildIndex] = builder;
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.sceneOps.Enqueue(() => Engine.Load(sceneBuildIndex, mode));
        }

        public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneBuildIndex, mode);
        }

        public static void UnloadSceneAsync(int sceneBuildIndex)
        {
            Engine.sceneOps.Enqueue(() => Engine.Unload(sceneBuildIndex));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { data = Engine.activeScene };
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            return new Scene { data = Engine.loadedScenes.FirstOrDefault(s => s.index == buildIndex) };
        }
    }
}
