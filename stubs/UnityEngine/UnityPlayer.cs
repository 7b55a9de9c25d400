// Stand-in for the Unity engine's player: the scene table, the frame loop on one thread, coroutines, Invoke timers and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity's API: what the start (example/) and the tests use to play the Unity player's part.
    /// </summary>
    public static class UnityPlayer
    {
        private sealed class SceneEntry
        {
            public string Name;
            public Action Build;
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
            public bool Cancelled;
        }

        private static readonly List<SceneEntry> s_scenes = new List<SceneEntry>();
        private static int s_activeScene = -1;
        private static int s_pendingScene = -1;
        private static int s_loading;

        private static readonly Dictionary<string, int> s_lengths = new Dictionary<string, int>();
        private static readonly HashSet<string> s_inactive = new HashSet<string>();
        private static readonly Dictionary<string, Type[]> s_prefabs = new Dictionary<string, Type[]>();

        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<Object> s_toDestroy = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> s_timedDestroy = new List<KeyValuePair<Object, float>>();

        private static readonly object s_postLock = new object();
        private static readonly Queue<Action> s_posts = new Queue<Action>();
        private static readonly AutoResetEvent s_postSignal = new AutoResetEvent(false);

        internal static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static double s_lastFrame = -1;
        private static volatile bool s_quit;

        /// <summary>The thread that runs the frames (set by Run and Frame).</summary>
        public static int MainThreadId { get; private set; }

        public static bool IsMainThread
        {
            get { return Thread.CurrentThread.ManagedThreadId == MainThreadId; }
        }

        /// <summary>Set by Application.Quit; Run returns after the frame.</summary>
        public static bool QuitRequested
        {
            get { return s_quit; }
            internal set { s_quit = value; }
        }

        // ---------------- scene table ----------------

        /// <summary>Registers a scene; its build index is the order of adding, 0 first.</summary>
        public static void AddScene(string name, Action build)
        {
            s_scenes.Add(new SceneEntry { Name = name, Build = build });
        }

        /// <summary>Inside a scene build: a placeholder root with those components, added in order.</summary>
        public static GameObject Root(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, false, true);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>How many placeholders an array or List field of that class gets (rule 1).</summary>
        public static void Length(Type declaringType, string field, int length)
        {
            s_lengths[declaringType.FullName + "." + field] = length;
        }

        /// <summary>That field's placeholder is made inactive (a panel the code shows before use).</summary>
        public static void Inactive(Type declaringType, string field)
        {
            s_inactive.Add(declaringType.FullName + "." + field);
        }

        /// <summary>The placeholder that Resources.Load makes for this prefab path carries these components.</summary>
        public static void Prefab(string path, params Type[] components)
        {
            s_prefabs[path] = components;
        }

        internal static int LengthOf(FieldInfo f)
        {
            int n;
            return s_lengths.TryGetValue(f.DeclaringType.FullName + "." + f.Name, out n) ? n : 0;
        }

        internal static bool IsInactive(FieldInfo f)
        {
            return s_inactive.Contains(f.DeclaringType.FullName + "." + f.Name);
        }

        internal static Type[] PrefabComponents(string path)
        {
            Type[] types;
            return s_prefabs.TryGetValue(path, out types) ? types : Type.EmptyTypes;
        }

        internal static int SceneIndex(string name)
        {
            return s_scenes.FindIndex(s => s.Name == name);
        }

        internal static void RequestScene(int index, string label)
        {
            if (index < 0 || index >= s_scenes.Count)
            {
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_pendingScene = index;
        }

        internal static Scene ActiveScene
        {
            get { return s_activeScene >= 0 ? new Scene(s_activeScene, s_scenes[s_activeScene].Name) : new Scene(-1, ""); }
        }

        /// <summary>Unloads every root not kept by DontDestroyOnLoad, then builds the scene; Awake/OnEnable after the whole build.</summary>
        private static void LoadPendingScene()
        {
            int index = s_pendingScene;
            s_pendingScene = -1;
            foreach (GameObject root in s_roots.ToArray())
            {
                if (!root.m_dontDestroy) DestroyNow(root);
            }
            s_activeScene = index;
            s_loading++;
            try
            {
                s_scenes[index].Build();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            finally
            {
                s_loading--;
            }
            foreach (GameObject root in s_roots.ToArray()) RefreshTree(root);
        }

        // ---------------- objects ----------------

        public static IEnumerable<GameObject> Roots
        {
            get { return s_roots.FindAll(g => !g.m_destroyed && !g.m_destroying); }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!s_roots.Contains(go)) s_roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_roots.Remove(go);
        }

        internal static void Register(MonoBehaviour mb)
        {
            s_behaviours.Add(mb);
        }

        /// <summary>
        /// Brings a script in line with its object: Awake when it first becomes active, then OnEnable/OnDisable;
        /// an object that goes inactive loses its coroutines.
        /// </summary>
        internal static void RefreshComponent(MonoBehaviour mb)
        {
            if (s_loading > 0 || mb.m_destroyed) return;
            GameObject go = mb.m_gameObject;
            if (!go.IsLive)
            {
                if (mb.m_enabledState)
                {
                    mb.m_enabledState = false;
                    mb.SendMessageInternal("OnDisable");
                }
                StopCoroutines(mb, null);
                return;
            }
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                mb.SendMessageInternal("Awake");
            }
            bool want = mb.m_enabled && !mb.m_destroyed && go.IsLive;
            if (want && !mb.m_enabledState)
            {
                mb.m_enabledState = true;
                mb.SendMessageInternal("OnEnable");
            }
            else if (!want && mb.m_enabledState)
            {
                mb.m_enabledState = false;
                mb.SendMessageInternal("OnDisable");
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (s_loading > 0 || go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) RefreshComponent(mb);
            }
            foreach (Transform child in go.transform.m_children.ToArray()) RefreshTree(child.m_gameObject);
        }

        // ---------------- destroy ----------------

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t <= 0f) s_toDestroy.Add(obj);
            else s_timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c == null)
            {
                obj.m_destroyed = true;
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (c.m_gameObject.m_destroying) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_enabledState)
                {
                    mb.m_enabledState = false;
                    mb.SendMessageInternal("OnDisable");
                }
                if (mb.m_awoken) mb.SendMessageInternal("OnDestroy");
                StopCoroutines(mb, null);
            }
            c.m_gameObject.m_components.Remove(c);
            c.m_destroyed = true;
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.m_children) Collect(child.m_gameObject, all);
        }

        /// <summary>OnDisable, then OnDestroy, for the object and its children; then it is detached and equals null.</summary>
        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroying || go.m_destroyed) return;
            List<GameObject> all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all) g.m_destroying = true;
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_enabledState)
                    {
                        mb.m_enabledState = false;
                        mb.SendMessageInternal("OnDisable");
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_awoken) mb.SendMessageInternal("OnDestroy");
                }
            }
            Transform parent = go.transform.m_parent;
            if (parent != null)
            {
                parent.m_children.Remove(go.transform);
                go.transform.m_parent = null;
            }
            else
            {
                RemoveRoot(go);
            }
            foreach (GameObject g in all)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components)
                {
                    c.m_destroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) StopCoroutines(mb, null);
                }
            }
        }

        // ---------------- coroutines ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_routine = routine;
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (ReferenceEquals(co.m_owner, owner) && (routine == null || ReferenceEquals(co.m_routine, routine))) co.m_done = true;
            }
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        private static void Step(Coroutine co)
        {
            co.m_waitFor = null;
            co.m_custom = null;
            co.m_endOfFrame = false;
            co.m_resumeTime = 0f;
            co.m_resumeFrame = Time.frameCount + 1;
            bool more;
            try
            {
                more = co.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                co.m_done = true;
                return;
            }
            if (!more || co.m_done)
            {
                co.m_done = true;
                return;
            }
            object y = co.m_routine.Current;
            if (y is WaitForSeconds) co.m_resumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
            else if (y is WaitForEndOfFrame) co.m_endOfFrame = true;
            else if (y is Coroutine) co.m_waitFor = (Coroutine)y;
            else if (y is CustomYieldInstruction) co.m_custom = (CustomYieldInstruction)y;
            else if (y is IEnumerator) co.m_waitFor = StartCoroutine(co.m_owner, (IEnumerator)y);
        }

        private static bool Ready(Coroutine co)
        {
            if (co.m_waitFor != null) return co.m_waitFor.m_done;
            if (co.m_custom != null && co.m_custom.keepWaiting) return false;
            return Time.frameCount >= co.m_resumeFrame && Time.time >= co.m_resumeTime;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done || co.m_endOfFrame != endOfFrame) continue;
                if (co.m_owner.m_destroyed || !co.m_owner.m_gameObject.IsLive)
                {
                    co.m_done = true;
                    continue;
                }
                if (endOfFrame || Ready(co)) Step(co);
            }
        }

        // ---------------- Invoke ----------------

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) e.Cancelled = true;
            }
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.Cancelled) continue;
                if (e.Owner.m_destroyed)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (Time.time < e.Due) continue;
                if (e.Repeat > 0f) e.Due += e.Repeat;
                else e.Cancelled = true;
                MethodInfo m = MonoBehaviour.FindMethod(e.Owner.GetType(), e.Method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                try
                {
                    m.Invoke(e.Owner, null);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogError(ex.InnerException.ToString());
                }
            }
        }

        // ---------------- the loop ----------------

        /// <summary>Loads build index 0 at the next frame, as the player does when it starts.</summary>
        public static void Start()
        {
            RequestScene(0, "0");
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>
        /// One frame, now, on the calling thread: scene load, Start, Update, LateUpdate, coroutines, Invoke
        /// timers, OnGUI, end of frame (WaitForEndOfFrame, Destroy).
        /// </summary>
        public static void Frame()
        {
            MainThreadId = Thread.CurrentThread.ManagedThreadId;
            double now = Clock.Elapsed.TotalSeconds;
            // A long gap between calls gives an equally long deltaTime here, unlike Unity, which
            // caps it at Time.maximumDeltaTime; the first frame takes a fixed 1/30 s.
            float dt = s_lastFrame < 0 ? 1f / 30f : (float)(now - s_lastFrame);
            s_lastFrame = now;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Input.NextFrame();

            if (s_pendingScene >= 0) LoadPendingScene();

            MonoBehaviour[] behaviours = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.m_started && mb.m_enabledState && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    mb.SendMessageInternal("Start");
                }
            }
            // No FixedUpdate is ever sent here, unlike Unity, which runs its fixed steps before
            // Update.
            Send(behaviours, "Update");
            Send(behaviours, "LateUpdate");
            // Coroutines waiting on null, WaitForSeconds or another coroutine resume after
            // LateUpdate here, whereas Unity resumes them between Update and LateUpdate.
            RunCoroutines(false);
            RunInvokes();
            Event.current = new Event { type = EventType.Layout };
            // OnGUI runs once a frame with a Layout event only; Unity calls it at least twice a
            // frame, for Layout and Repaint, and again for each input event.
            Send(s_behaviours.ToArray(), "OnGUI");
            Event.current = null;

            RunCoroutines(true);
            for (int i = s_timedDestroy.Count - 1; i >= 0; i--)
            {
                if (Time.time >= s_timedDestroy[i].Value)
                {
                    s_toDestroy.Add(s_timedDestroy[i].Key);
                    s_timedDestroy.RemoveAt(i);
                }
            }
            while (s_toDestroy.Count > 0)
            {
                Object[] batch = s_toDestroy.ToArray();
                s_toDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            s_coroutines.RemoveAll(co => co.m_done);
            s_invokes.RemoveAll(e => e.Cancelled);
        }

        private static void Send(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.m_started && mb.m_enabledState && !mb.m_destroyed) mb.SendMessageInternal(message);
            }
        }

        /// <summary>
        /// The player loop on the calling thread, about 30 frames a second (Application.targetFrameRate if set),
        /// until Application.Quit (then Shutdown) or betweenFrames returns false. Posted actions run between frames.
        /// </summary>
        public static void Run(Func<bool> betweenFrames = null)
        {
            MainThreadId = Thread.CurrentThread.ManagedThreadId;
            while (!s_quit)
            {
                double start = Clock.Elapsed.TotalSeconds;
                Frame();
                RunPosts();
                if (s_quit) break;
                if (betweenFrames != null && !betweenFrames()) break;
                // With targetFrameRate unset the loop paces itself at 30 frames a second, whereas
                // Unity's default rate depends on the platform.
                double period = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
                while (!s_quit)
                {
                    double left = start + period - Clock.Elapsed.TotalSeconds;
                    if (left <= 0) break;
                    s_postSignal.WaitOne(TimeSpan.FromSeconds(left));
                    RunPosts();
                }
            }
            if (s_quit) Shutdown();
        }

        /// <summary>What the player does on Application.Quit: OnApplicationQuit to every script, then every object is destroyed.</summary>
        private static void Shutdown()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_awoken && !mb.m_destroyed) mb.SendMessageInternal("OnApplicationQuit");
            }
            foreach (GameObject root in s_roots.ToArray()) DestroyNow(root);
        }

        /// <summary>Queues an action to run on the loop thread between frames.</summary>
        public static void Post(Action act)
        {
            lock (s_postLock) s_posts.Enqueue(act);
            s_postSignal.Set();
        }

        private static void RunPosts()
        {
            while (true)
            {
                Action act;
                lock (s_postLock)
                {
                    if (s_posts.Count == 0) return;
                    act = s_posts.Dequeue();
                }
                try
                {
                    act();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
        }

        /// <summary>From another thread: runs the action on the loop thread and waits (its exception is rethrown here); inline on the loop thread.</summary>
        public static void Call(Action act)
        {
            if (IsMainThread)
            {
                act();
                return;
            }
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Post(() =>
                {
                    try
                    {
                        act();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.WaitOne();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Call<T>(Func<T> f)
        {
            T result = default(T);
            Call(() => { result = f(); });
            return result;
        }
    }
}
