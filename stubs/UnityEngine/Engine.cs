// Engine stand-in: the frame loop that the Unity engine runs (Start, Update, coroutines,
// animations, LateUpdate, OnGUI, deferred Destroy, level loads) and the scene builders that the
// host registers. Unity is not on this machine and is not rebuilt; this is a plain replacement.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building;
        internal static string pendingLevel;
        internal static List<AsyncOperation> pendingOperations = new List<AsyncOperation>();

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Calls a method of the behaviour by name, as the engine calls its messages; returns
        /// whether the behaviour has it.
        /// </summary>
        internal static bool Call(Component c, string method, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), method, args.Length);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs a script's exception and goes on with the frame.
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// The most derived declaration answers, as the engine calls one method per message.
        /// </summary>
        private static MethodInfo Find(Type type, string method, int count)
        {
            string key = type.FullName + "." + method + "/" + count;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == count)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        internal static void Send(GameObject go, string method, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    continue;
                }
                received |= hasValue ? Call(mb, method, value) : Call(mb, method);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }

        /// <summary>
        /// Awake then OnEnable, once, as on the engine's scene load.
        /// </summary>
        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.active && !b.destroyed)
            {
                Call(b, "OnEnable");
            }
        }

        /// <summary>
        /// An object that became active wakes with all its active children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            Wake(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Wakes the components of one object (not while a scene builder runs).
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (building)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (go.active)
                {
                    Wake(c);
                }
            }
        }

        /// <summary>
        /// Builds the scene through the host's builder, then wakes every active object.
        /// </summary>
        internal static void LoadNow(string level)
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.DestroyNow();
            }
            coroutines.Clear();
            destroyQueue.Clear();
            Application.loadedLevelName = level;
            Action builder;
            if (scenes.TryGetValue(level, out builder))
            {
                building = true;
                try
                {
                    builder();
                }
                finally
                {
                    building = false;
                }
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && go.active)
                    {
                        Activate(go);
                    }
                }
            }
            else
            {
                Debug.LogError("Level '" + level + "' is not registered with a scene builder");
            }
        }

        internal static bool Step(Coroutine co)
        {
            AsyncOperation op = co.routine.Current as AsyncOperation;
            if (op != null && !op.isDone)
            {
                return true;
            }
            return co.routine.MoveNext();
        }

        private static List<Behaviour> Live()
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.active)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.awoken && b.enabled && !b.destroyed)
                    {
                        live.Add(b);
                    }
                }
            }
            return live;
        }

        private static void Each(string method)
        {
            foreach (Behaviour b in Live())
            {
                if (!b.destroyed && b.enabled && b.gameObject.active)
                {
                    Call(b, method);
                }
            }
        }

        internal static void Frame()
        {
            Time.BeginFrame();
            foreach (Behaviour b in Live())
            {
                if (!b.started && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Each("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.active || !Step(co))
                {
                    coroutines.Remove(co);
                }
            }
            foreach (Behaviour b in Live())
            {
                Animation a = b as Animation;
                if (a != null)
                {
                    a.Advance(Time.deltaTime);
                }
            }
            Each("LateUpdate");
            GUILayout.BeginGUI();
            Each("OnGUI");
            GUILayout.EndGUI();
            EndFrame();
            Input.EndFrame();
        }

        private static void EndFrame()
        {
            foreach (Object o in destroyQueue.ToArray())
            {
                Object.DestroyImmediate(o);
            }
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadNow(level);
                foreach (AsyncOperation op in pendingOperations)
                {
                    op.isDone = true;
                }
                pendingOperations.Clear();
            }
        }
    }

    /// <summary>
    /// The host's side of the engine: scene builders, frames, the end of a run.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

        public static string loadedLevelName = "";

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.pendingOperations.Add(op);
            LoadLevel(name);
            return op;
        }

        /// <summary>
        /// Host: the builder that creates the objects of a scene when it is loaded.
        /// </summary>
        public static void RegisterScene(string name, Action builder)
        {
            Engine.scenes[name] = builder;
        }

        /// <summary>
        /// Host: loads a scene now, as the engine does at start.
        /// </summary>
        public static void StartScene(string name)
        {
            Engine.pendingLevel = null;
            Engine.LoadNow(name);
        }

        /// <summary>
        /// Host: runs n frames at the fixed step.
        /// </summary>
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Frame();
            }
        }

        /// <summary>
        /// Host: the end of a run; PlayerPrefs are written as the engine does on quit.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Time
    {
        /// <summary>
        /// The fixed frame step of the host loop.
        /// </summary>
        public const float step = 1f / 30f;

        public static float timeScale = 1f;
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;

        internal static void BeginFrame()
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public static class Debug
    {
        public static int errorCount;

        public static void LogError(object message)
        {
            errorCount++;
            Console.WriteLine("ERROR: " + message);
        }
    }
}
