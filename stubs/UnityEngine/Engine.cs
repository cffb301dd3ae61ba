// Stand-in for the Unity engine (not Unity's code): the player loop that runs the game's scripts,
// and the host API (Host) through which a program builds scenes, runs frames and plays the user.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<GameObject> batch;
        private static int batchDepth;
        internal static int prefabDepth;

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame;
            public float until;
            public Coroutine waitFor;
            public Coroutine handle = new Coroutine();
        }

        private sealed class Timer
        {
            public Behaviour owner;
            public float time;
            public float rate;
            public Action action;
        }

        internal static IEnumerable<GameObject> Live()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (!objects[i].destroyed)
                {
                    yield return objects[i];
                }
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            bodies.Clear();
            routines.Clear();
            timers.Clear();
            doomed.Clear();
            batch = null;
            batchDepth = 0;
            prefabDepth = 0;
        }

        internal static void Created(GameObject go)
        {
            if (prefabDepth > 0)
            {
                return;
            }
            if (batchDepth > 0)
            {
                batch.Add(go);
                return;
            }
            MakeLive(go);
        }

        private static void MakeLive(GameObject go)
        {
            go.live = true;
            objects.Add(go);
            foreach (Component c in go.components)
            {
                Track(c);
            }
        }

        internal static void Track(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
            else if (c is Rigidbody2D body)
            {
                bodies.Add(body);
            }
        }

        /// <summary>
        /// Objects made between BeginBatch and EndBatch (a scene being built, a copy being made)
        /// become live together at the end, so the values set on them are in place before their
        /// Awake and OnEnable.
        /// </summary>
        internal static void BeginBatch()
        {
            if (batchDepth++ == 0)
            {
                batch = new List<GameObject>();
            }
        }

        internal static void EndBatch()
        {
            if (--batchDepth > 0)
            {
                return;
            }
            List<GameObject> made = batch;
            batch = null;
            foreach (GameObject go in made)
            {
                MakeLive(go);
            }
            foreach (GameObject go in made)
            {
                Transform parent = go.transform.parent;
                if ((parent == null || !made.Contains(parent.gameObject)) && go.activeInHierarchy)
                {
                    Activate(go);
                }
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.live || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    Wake(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                b.EngineAwake();
            }
            if (b.enabledFlag && !b.isOn && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.isOn = true;
                b.EngineEnable();
            }
        }

        internal static List<Behaviour> EnabledBehavioursIn(GameObject go)
        {
            var on = new List<Behaviour>();
            foreach (Component c in go.GetComponentsInChildren<Component>())
            {
                if (c is Behaviour b && b.isOn)
                {
                    on.Add(b);
                }
            }
            return on;
        }

        internal static void Disable(List<Behaviour> on)
        {
            if (on == null)
            {
                return;
            }
            foreach (Behaviour b in on)
            {
                routines.RemoveAll(r => r.owner == b);
            }
            foreach (Behaviour b in on)
            {
                if (b.isOn)
                {
                    b.isOn = false;
                    b.EngineDisable();
                }
            }
        }

        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            string key = type.FullName + ":" + name + ":" + parameterCount;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static Action Bind(MonoBehaviour target, string name)
        {
            MethodInfo method = Find(target.GetType(), name, 0);
            return method == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), target, method);
        }

        /// <summary>
        /// Calls a script's method by name, as Unity's messages do; an exception is logged and the
        /// game goes on, as in Unity.
        /// </summary>
        internal static void Call(Object target, string name, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), name, args.Length);
            if (method == null)
            {
                return;
            }
            object result = Guard(() => method.Invoke(target, args));
            if (result is IEnumerator routine && target is MonoBehaviour mb)
            {
                mb.StartCoroutine(routine);
            }
        }

        internal static object Guard(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Host.errors.Add(e);
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        private static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more = false;
                Guard(() => more = top.MoveNext());
                if (!more)
                {
                    r.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator inner)
                {
                    r.stack.Push(inner);
                    continue;
                }
                r.frame = Time.frameCount + 1;
                r.until = current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                r.waitFor = current as Coroutine;
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }

        internal static void Schedule(Behaviour owner, float delay, float rate, Action action)
        {
            timers.Add(new Timer { owner = owner, time = Time.time + delay, rate = rate, action = action });
        }

        internal static void Unschedule(Behaviour owner)
        {
            timers.RemoveAll(t => t.owner == owner);
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            BeginBatch();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    Copier.CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                copy.transform.rotation = rotation.Value;
            }
            EndBatch();
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
            {
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            }
            if (parent != null)
            {
                copy.transform.parent = parent;
                copy.transform.localPosition = source.transform.localPosition;
                copy.transform.localRotation = source.transform.localRotation;
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = copy.Attach(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                {
                    Clone(child.gameObject, copy.transform, map);
                }
            }
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            return copy;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!obj)
            {
                return;
            }
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                if (component is Behaviour b && b.isOn)
                {
                    Disable(new List<Behaviour> { b });
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            if (go.live && go.activeInHierarchy)
            {
                Disable(EnabledBehavioursIn(go));
            }
            MarkDestroyed(go);
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();

            // Bodies move once per frame by velocity times deltaTime, with no collisions. Unity
            // instead moves them in fixed-timestep physics steps that resolve contacts.
            foreach (Rigidbody2D body in bodies.ToArray())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy && body.velocity != Vector2.zero)
                {
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }

            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (b.isOn && !b.started && !b.destroyed)
                {
                    b.started = true;
                    b.EngineStart();
                }
            }
            foreach (MonoBehaviour b in all)
            {
                if (b.isOn && b.started && !b.destroyed && b.updateCall != null)
                {
                    Guard(() => { b.updateCall(); return null; });
                }
            }

            foreach (Timer timer in timers.ToArray())
            {
                if (timer.owner.destroyed)
                {
                    timers.Remove(timer);
                }
                else if (Time.time >= timer.time)
                {
                    if (timer.rate < 0f)
                    {
                        timers.Remove(timer);
                    }
                    else
                    {
                        timer.time += Math.Max(timer.rate, Time.deltaTime);
                    }
                    if (timer.owner is MonoBehaviour || timer.owner.isOn)
                    {
                        timer.action();
                    }
                }
            }

            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (routines.Contains(r) && Time.frameCount >= r.frame && Time.time >= r.until
                    && (r.waitFor == null || r.waitFor.done))
                {
                    Step(r);
                }
            }

            foreach (MonoBehaviour b in all)
            {
                if (b.isOn && b.started && !b.destroyed && b.lateUpdateCall != null)
                {
                    Guard(() => { b.lateUpdateCall(); return null; });
                }
            }

            foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
            {
                if (Time.time >= entry.Value)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            SceneManager.EndFrame();
        }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad did not keep, then builds the scene.
        /// </summary>
        internal static void Replace(Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.kept)
                {
                    DestroyNow(go);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            doomed.RemoveAll(entry => !entry.Key);
            BeginBatch();
            try
            {
                build();
            }
            finally
            {
                EndBatch();
            }
        }
    }

    /// <summary>
    /// The host's side of the stand-in: what Unity's editor, player and physics do for a game.
    /// </summary>
    public static class Host
    {
        internal static readonly List<Exception> errors = new List<Exception>();

        /// <summary>
        /// Exceptions thrown by the game's scripts since the last Reset, each also logged.
        /// </summary>
        public static IReadOnlyList<Exception> Errors
        {
            get { return errors; }
        }

        /// <summary>
        /// Registers how the scene with this build index and name is built.
        /// </summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            SceneManager.scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>
        /// Loads a scene at once, as the player does with the first scene of a build.
        /// </summary>
        public static void Start(int buildIndex)
        {
            SceneManager.LoadNow(buildIndex);
        }

        /// <summary>
        /// Builds an object that is not live, as a prefab asset is: it only appears through
        /// Instantiate.
        /// </summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            Engine.prefabDepth++;
            try
            {
                var root = new GameObject(name);
                build(root);
                return root;
            }
            finally
            {
                Engine.prefabDepth--;
            }
        }

        /// <summary>
        /// Runs frames of 1/60 s until that much unscaled time has passed.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0, frames = (int)Math.Round(seconds * 60f); i < frames; i++)
            {
                // Every frame advances by exactly 1/60 s. In Unity the frame time follows the real
                // time that has passed.
                Engine.Frame(1f / 60f);
            }
        }

        /// <summary>
        /// The colliders of two objects meet: OnTriggerEnter2D goes to the scripts of each with the
        /// other's collider. Nothing happens when either object is inactive or has no enabled
        /// collider.
        /// </summary>
        public static bool Touch(GameObject a, GameObject b)
        {
            // Here only the first enabled collider on each side counts, and neither a Rigidbody2D
            // nor a trigger setting is needed. Unity reports a trigger contact only when one side
            // has a Rigidbody2D and one of the colliders is a trigger.
            Collider2D colliderA = Collider(a), colliderB = Collider(b);
            if (colliderA == null || colliderB == null)
            {
                return false;
            }
            Send(a, colliderB);
            Send(b, colliderA);
            return true;
        }

        private static Collider2D Collider(GameObject go)
        {
            if (!go || !go.activeInHierarchy)
            {
                return null;
            }
            return go.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled && !c.destroyed);
        }

        private static void Send(GameObject go, Collider2D other)
        {
            // The message goes only to scripts on the two objects themselves. Unity also sends it
            // to the object holding the Rigidbody2D that the collider is attached to.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.destroyed)
                {
                    Engine.Call(mb, "OnTriggerEnter2D", other);
                }
            }
        }

        /// <summary>
        /// Where the game's Debug output goes; standard error unless set.
        /// </summary>
        public static System.IO.TextWriter Log
        {
            get { return Debug.log; }
            set { Debug.log = value; }
        }

        /// <summary>
        /// How many scenes have been loaded, reloads included.
        /// </summary>
        public static int SceneLoads
        {
            get { return SceneManager.loads; }
        }

        /// <summary>
        /// The live objects, active or not, oldest first.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return Engine.Live(); }
        }

        /// <summary>
        /// Every saved preference by key, with ints written as text.
        /// </summary>
        public static Dictionary<string, string> Prefs()
        {
            return PlayerPrefs.Snapshot();
        }

        public static void PressKey(KeyCode key)
        {
            Input.pendingKeys.Add(key);
        }

        /// <summary>
        /// What the player does on quitting: the preferences are saved.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Clears every object, scene, time, input and preference; saved data is kept under
        /// dataPath from now on, when one is given.
        /// </summary>
        public static void Reset(string dataPath = null)
        {
            Engine.Reset();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            // Random is seeded with 0 on every reset, so each run draws the same numbers. Unity's
            // player seeds it differently at each start.
            Random.InitState(0);
            QualitySettings.level = 0;
            errors.Clear();
            Application.persistentDataPath = dataPath ?? Application.persistentDataPath;
            if (dataPath != null)
            {
                // Unity's persistent data folder always exists.
                System.IO.Directory.CreateDirectory(dataPath);
            }
            PlayerPrefs.Reset();
        }
    }
}
