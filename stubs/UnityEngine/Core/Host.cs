// The stand-in engine's frame loop (in place of the Unity player): scenes, the lifecycle in Unity's
// order, coroutines, destroys and the hooks of the other stand-ins. The host example and
// the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested;
        public static float MicLevel;
        public static string DialogAnswer;
        public static bool InternetReachable = true;
        public static int ProcessorFrequency = 2000;
        public static int LoadedScene = -1;
        public static System.IO.TextWriter Output = Console.Out;

        internal static readonly List<Action> FixedStepHooks = new List<Action>();
        internal static readonly List<Action> UpdateHooks = new List<Action>();
        internal static readonly List<Action> SceneUnloading = new List<Action>();

        private static readonly Dictionary<int, Action> s_scenes = new Dictionary<int, Action>();
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Component> s_components = new List<Component>();
        private static List<Action> s_nextFrame = new List<Action>();
        private static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        private static int s_pendingScene = -1;
        private static float s_fixedAccumulator;

        public static void Log(string line)
        {
            Output.WriteLine(line);
        }

        public static void RegisterScene(int index, Action build)
        {
            s_scenes[index] = build;
        }

        public static void LoadScene(int index)
        {
            s_pendingScene = index;
        }

        // Starts afresh: clears the loop's state and loads scene `scene` at once. `dataDir` points
        // PlayerPrefs and Application.persistentDataPath at another folder.
        public static void Boot(int scene = 0, string dataDir = null)
        {
            Clear();
            Errors.Clear();
            QuitRequested = false;
            MicLevel = 0f;
            DialogAnswer = null;
            InternetReachable = true;
            ProcessorFrequency = 2000;
            s_nextFrame.Clear();
            Time.Reset();
            Random.Seed(1);
            Input.Reset();
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            s_fixedAccumulator = 0f;
            if (dataDir != null)
            {
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            }
            PlayerPrefs.Reload();
            Load(scene);
        }

        public static void Run(float seconds)
        {
            // Simulated time always advances at 60 frames per second, so Run(0.5f) makes 30 calls
            // to Frame with dt 1/60, whereas Unity's frame time varies.
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Pointer(bool down, float x, float y)
        {
            Input.SetPointer(down, new Vector2(x, y));
        }

        public static void Key(KeyCode key)
        {
            Input.PressKey(key);
        }

        public static void Pause(bool paused)
        {
            if (paused)
            {
                Broadcast("OnApplicationFocus", false);
                Broadcast("OnApplicationPause", true);
            }
            else
            {
                Broadcast("OnApplicationPause", false);
                Broadcast("OnApplicationFocus", true);
            }
        }

        public static void RequestQuit()
        {
            QuitRequested = true;
        }

        public static void Shutdown()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Flush();
        }

        private static void Broadcast(string method, object arg)
        {
            foreach (Component c in s_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed && mb.m_awoken && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, method, arg, arg != null);
                }
            }
        }

        public static void Frame()
        {
            Frame(1f / 60f);
        }

        public static void Frame(float dt)
        {
            if (s_pendingScene >= 0)
            {
                int scene = s_pendingScene;
                s_pendingScene = -1;
                Load(scene);
            }
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.frameCount++;

            List<Action> actions = s_nextFrame;
            s_nextFrame = new List<Action>();
            foreach (Action a in actions)
            {
                Safe(a);
            }

            RunStarts();

            float frameDelta = Time.deltaTime;
            s_fixedAccumulator += frameDelta;
            // The number of fixed steps per frame has no cap, so a large dt runs as many
            // FixedUpdate passes as fit; Unity limits the frame delta with Time.maximumDeltaTime.
            while (s_fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.m_started && mb.isActiveAndEnabled)
                    {
                        Call(mb, "FixedUpdate");
                    }
                }
                foreach (Action hook in FixedStepHooks.ToArray())
                {
                    Safe(hook);
                }
            }
            Time.deltaTime = frameDelta;

            MonoBehaviour[] updating = Behaviours();
            foreach (MonoBehaviour mb in updating)
            {
                if (mb.m_started && mb.isActiveAndEnabled)
                {
                    Call(mb, "Update");
                }
            }
            RunCoroutines(false);
            foreach (Action hook in UpdateHooks.ToArray())
            {
                Safe(hook);
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_started && mb.isActiveAndEnabled)
                {
                    Call(mb, "LateUpdate");
                }
            }
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
            s_objects.RemoveAll(o => o.m_destroyed);
            s_components.RemoveAll(c => c.m_destroyed);
        }

        internal static void NextFrame(Action action)
        {
            s_nextFrame.Add(action);
        }

        private static void Clear()
        {
            // Every root object is destroyed on boot or scene change, with no exception for
            // objects that Unity keeps across loads through DontDestroyOnLoad.
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_objects.Clear();
            s_components.Clear();
            s_destroys.Clear();
            foreach (Action hook in SceneUnloading.ToArray())
            {
                Safe(hook);
            }
        }

        private static void Load(int scene)
        {
            Clear();
            s_nextFrame.Clear();
            Time.timeSinceLevelLoad = 0f;
            LoadedScene = scene;
            Log("Loaded level " + scene);
            Action build;
            if (s_scenes.TryGetValue(scene, out build))
            {
                Safe(build);
            }
        }

        // ---- registry ----

        internal static void RegisterObject(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static void Register(Component c)
        {
            s_components.Add(c);
        }

        internal static void Unregister(Component c)
        {
            s_components.Remove(c);
        }

        public static IEnumerable<T> All<T>()
        {
            foreach (Component c in s_components.ToArray())
            {
                if (c is T && !c.m_destroyed)
                {
                    yield return (T)(object)c;
                }
            }
        }

        internal static IEnumerable<T> FindActive<T>() where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                foreach (GameObject go in s_objects.ToArray())
                {
                    if (go.activeInHierarchy)
                    {
                        yield return (T)(Object)go;
                    }
                }
                yield break;
            }
            foreach (Component c in s_components.ToArray())
            {
                if (c is T && !c.m_destroyed && c.gameObject.activeInHierarchy)
                {
                    yield return (T)(Object)c;
                }
            }
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<GameObject> RootObjects()
        {
            foreach (GameObject go in AllObjects())
            {
                if (go.transform.parent == null)
                {
                    yield return go;
                }
            }
        }

        private static MonoBehaviour[] Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in s_components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed)
                {
                    list.Add(mb);
                }
            }
            return list.ToArray();
        }

        // ---- activation ----

        internal static void ActivateTree(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                EnableWalk(go);
            }
        }

        internal static void DeactivateTree(GameObject go)
        {
            DisableWalk(go);
        }

        internal static void Reparented(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now)
            {
                EnableWalk(go);
            }
            else if (wasActive && !now)
            {
                DisableWalk(go);
            }
        }

        private static void EnableWalk(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed)
                {
                    continue;
                }
                if (!go.activeInHierarchy)
                {
                    return;
                }
                AwakeAndEnable(mb);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (child.gameObject.m_activeSelf && go.activeInHierarchy)
                {
                    EnableWalk(child.gameObject);
                }
            }
        }

        private static void DisableWalk(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed && mb.m_awoken)
                {
                    mb.StopAllCoroutines();
                    if (mb.m_enabled)
                    {
                        Call(mb, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (child.gameObject.m_activeSelf)
                {
                    DisableWalk(child.gameObject);
                }
            }
        }

        internal static void AwakeAndEnable(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                return;
            }
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable");
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.m_started && mb.m_awoken && !mb.m_destroyed && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    MethodInfo m = Find(mb.GetType(), "Start", 0);
                    if (m == null)
                    {
                        continue;
                    }
                    try
                    {
                        IEnumerator routine = m.Invoke(mb, null) as IEnumerator;
                        if (routine != null)
                        {
                            StartRoutine(mb, routine, null);
                        }
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            if (s_destroys.Count == 0)
            {
                return;
            }
            List<KeyValuePair<Object, float>> due = s_destroys.FindAll(p => p.Value <= Time.time + 1e-5f);
            s_destroys.RemoveAll(p => p.Value <= Time.time + 1e-5f);
            foreach (KeyValuePair<Object, float> p in due)
            {
                if (!p.Key.m_destroyed)
                {
                    DestroyNow(p.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    DisableWalk(go);
                }
                DestroyTree(go);
                Transform parent = go.transform.m_parent;
                if (parent != null)
                {
                    parent.m_children.Remove(go.transform);
                    go.transform.m_parent = null;
                }
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    // Destroying a Transform does nothing here and reports nothing, whereas Unity
                    // logs an error that destroying the transform component is not permitted.
                    return;
                }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    mb.StopAllCoroutines();
                    if (mb.m_awoken && mb.m_enabled && mb.gameObject.activeInHierarchy)
                    {
                        Call(mb, "OnDisable");
                    }
                    if (mb.m_awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                }
                comp.m_destroyed = true;
                comp.gameObject.m_components.Remove(comp);
                DestroyedSafe(comp);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.StopAllCoroutines();
                    if (mb.m_awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                }
                c.m_destroyed = true;
                DestroyedSafe(c);
            }
            go.m_destroyed = true;
        }

        private static void DestroyedSafe(Component c)
        {
            try
            {
                c.OnDestroyed();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // ---- messages ----

        private static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            Call(mb, method, null, false);
        }

        private static void Call(MonoBehaviour mb, string method, object arg, bool withArg)
        {
            MethodInfo m = null;
            if (withArg)
            {
                m = Find(mb.GetType(), method, 1);
            }
            object[] args = m != null ? new[] { arg } : null;
            if (m == null)
            {
                m = Find(mb.GetType(), method, 0);
            }
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(mb, args);
                IEnumerator routine = result as IEnumerator;
                // Any message that returns an IEnumerator, including Awake, Update or OnDisable,
                // is started as a coroutine here, whereas Unity runs only some messages, such as
                // Start, as coroutines.
                if (routine != null && mb.gameObject.activeInHierarchy)
                {
                    StartRoutine(mb, routine, null);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Send(GameObject go, string method, object arg)
        {
            // A message with no receiver is dropped without a report, whereas Unity's SendMessage
            // logs an error by default when no component has the method.
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed && mb.m_awoken)
                {
                    Call(mb, method, arg, true);
                }
            }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            string where = e.StackTrace != null ? e.StackTrace.Split('\n')[0].Trim() : "";
            Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + where);
            Errors.Add(e.ToString());
        }

        private static void Safe(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // ---- coroutines ----

        internal static IEnumerator CallRoutine(MonoBehaviour mb, string method, object arg)
        {
            MethodInfo m = arg != null ? Find(mb.GetType(), method, 1) : null;
            object[] args = m != null ? new[] { arg } : null;
            if (m == null)
            {
                m = Find(mb.GetType(), method, 0);
            }
            if (m == null)
            {
                return null;
            }
            return m.Invoke(mb, args) as IEnumerator;
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                return null;
            }
            if (!mb.gameObject.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + mb.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_owner = mb;
            c.m_methodName = name;
            c.m_stack.Push(routine);
            mb.m_coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            c.m_lastFrame = Time.frameCount;
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    c.Stop();
                    return;
                }
                if (c.m_done)
                {
                    return;
                }
                if (!moved)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0)
                    {
                        c.Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    c.m_stack.Push(nested);
                    continue;
                }
                c.m_wait = current;
                WaitForSeconds seconds = current as WaitForSeconds;
                if (seconds != null)
                {
                    c.m_waitUntil = Time.time + seconds.m_seconds;
                }
                return;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_coroutines.Count == 0)
                {
                    continue;
                }
                foreach (Coroutine c in mb.m_coroutines.ToArray())
                {
                    if (c.m_done || mb.m_destroyed)
                    {
                        continue;
                    }
                    object wait = c.m_wait;
                    if (endOfFrame)
                    {
                        if (wait is WaitForEndOfFrame)
                        {
                            c.m_wait = null;
                            Step(c);
                        }
                        continue;
                    }
                    if (wait is WaitForEndOfFrame || c.m_lastFrame == Time.frameCount)
                    {
                        continue;
                    }
                    if (wait is WaitForSeconds)
                    {
                        if (Time.time + 1e-5f >= c.m_waitUntil)
                        {
                            Step(c);
                        }
                    }
                    else if (wait is Coroutine)
                    {
                        if (((Coroutine)wait).m_done)
                        {
                            Step(c);
                        }
                    }
                    else
                    {
                        // Any other yielded value resumes after the next frame's Update; Unity
                        // resumes a WaitForFixedUpdate after a physics step and an AsyncOperation
                        // only when it completes.
                        Step(c);
                    }
                }
            }
        }
    }
}
