// Stands in for the Unity engine: the player loop, object lifecycle, scenes, Invoke and coroutines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The runner used by player/ and the tests. A frame is 1/60 s of real time: pending Starts;
    /// fixed steps every 0.02 s of scaled time (FixedUpdate, then the physics step); pending Starts;
    /// Update; due Invokes and coroutines; LateUpdate; then the pending Destroys and scene load.
    /// </summary>
    public static class Engine
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float period;
        }

        /// <summary>
        /// A frame here always advances exactly 1/60 s of real time. In the Unity player, frame
        /// time varies with the machine, so timing in these runs is deterministic where Unity's is
        /// not.
        /// </summary>
        const double FrameSeconds = 1.0 / 60.0;
        const double Epsilon = 1e-6;

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static List<GameObject> built;
        static int pendingLoad = -1;
        static bool inFrame;
        static bool tap;
        static bool back;
        static double fixedTime;
        internal static int suspend;
        internal static double time;
        internal static double realTime;

        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }

        /// <summary>The builder makes the scene's objects; their Awake and OnEnable run after it returns.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        public static void Tap() => tap = true;

        public static void Back() => back = true;

        /// <summary>Runs frames until that much real time has passed (whole frames) or Quit was asked.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            FrameCount++;
            double dt = FrameSeconds * Time.timeScale;
            Time.frameDelta = (float)dt;
            time += dt;
            realTime += FrameSeconds;
            Input.mouseDown = tap;
            Input.backDown = back;
            tap = back = false;

            RunStarts();
            fixedTime += dt;
            // No cap like Unity's Time.maximumDeltaTime limits how many fixed steps one frame may
            // run. A high timeScale therefore runs every owed step in the same frame. For example,
            // with timeScale 3 a frame owes 0.05 s, which runs two steps of 0.02 s and carries
            // 0.01 s over.
            while (fixedTime >= Time.fixedDeltaTime - Epsilon)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");

            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            Input.mouseDown = Input.backDown = false;
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
            Compact();
            inFrame = false;
        }

        /// <summary>For tests: every object goes at once without messages; time, input, physics,
        /// Random and the pending work start over. Registered scenes stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingStarts.Clear();
            pendingDestroys.Clear();
            built = null;
            pendingLoad = -1;
            inFrame = tap = back = false;
            suspend = 0;
            time = realTime = fixedTime = 0;
            FrameCount = 0;
            Time.timeScale = 1f;
            Time.frameDelta = (float)FrameSeconds;
            Time.inFixed = false;
            Input.mouseDown = Input.backDown = false;
            Physics2D.Reset();
            QuitRequested = false;
            Random.InitState(1);
            AudioListener.pause = false;
            Application.loadedLevel = 0;
        }

        internal static void RequestLoad(int index, string name)
        {
            if (name != null)
            {
                index = -1;
                foreach (KeyValuePair<int, (string name, Action build)> s in scenes)
                {
                    if (s.Value.name == name)
                        index = s.Key;
                }
            }
            if (!scenes.ContainsKey(index))
                Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded");
            else if (inFrame)
                pendingLoad = index;
            else
            {
                inFrame = true;
                try
                {
                    LoadNow(index);
                }
                finally
                {
                    inFrame = false;
                }
            }
        }

        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parentT == null && !go.keep)
                    DestroyNow(go);
            }
            Application.loadedLevel = index;
            built = new List<GameObject>();
            try
            {
                scenes[index].build();
            }
            finally
            {
                List<GameObject> made = built;
                built = null;
                foreach (GameObject go in made)
                {
                    if (!go.destroyed && go.activeInHierarchy)
                        WakeObject(go);
                }
            }
        }

        internal static void Register(Object o)
        {
            if (o is GameObject go)
            {
                objects.Add(go);
                built?.Add(go);
            }
            else if (o is MonoBehaviour b)
                behaviours.Add(b);
            else if (o is Collider2D c)
                colliders.Add(c);
            else if (o is Rigidbody2D r)
                bodies.Add(r);
        }

        /// <summary>Live game objects or components of that type on objects active in hierarchy.</summary>
        internal static IEnumerable<Object> FindAll(Type type)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type == typeof(GameObject))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }

        // Lifecycle: Awake once when first active in hierarchy, OnEnable when active and enabled.
        internal static void WakeBehaviour(MonoBehaviour b)
        {
            // While a scene builder runs, or while suspend is above zero, Awake and OnEnable are
            // held back. The scene case wakes its objects after the builder returns. Unity instead
            // calls Awake as soon as a component is added to an active object.
            if (built != null || suspend > 0 || b.destroyed || !b.gameObject.activeInHierarchy)
                return;
            if (!b.awakened)
            {
                b.awakened = true;
                Messages.Send(b, "Awake");
            }
            if (!b.live && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                if (!b.started)
                    pendingStarts.Add(b);
                Messages.Send(b, "OnEnable");
            }
        }

        static void WakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                    WakeBehaviour(b);
            }
        }

        internal static void WakeTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy)
                return;
            WakeObject(go);
            foreach (Transform child in go.transform.children.ToArray())
                WakeTree(child.gameObject);
        }

        /// <summary>OnDisable for the live behaviours of the tree; their coroutines and Invokes stop.</summary>
        static void SleepTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    b.StopAllCoroutines();
                    b.CancelInvoke();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                SleepTree(child.gameObject);
        }

        static void Disable(MonoBehaviour b)
        {
            if (b.live)
            {
                b.live = false;
                Messages.Send(b, "OnDisable");
            }
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive && !now)
                SleepTree(go);
            else if (!wasActive && now)
                WakeTree(go);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour b)
            {
                if (b.enabled)
                    WakeBehaviour(b);
                else
                    Disable(b);
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (!(obj is null) && !obj.destroyed)
                pendingDestroys.Add(obj);
        }

        /// <summary>OnDisable, then OnDestroy for awakened behaviours; then the object is gone.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                SleepTree(go);
                Bury(go);
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    b.StopAllCoroutines();
                    b.CancelInvoke();
                    if (b.awakened)
                        Messages.Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void Bury(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && b.awakened && !b.destroyed)
                    Messages.Send(b, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
                Bury(child.gameObject);
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            bodies.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                MonoBehaviour[] batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                Array.Sort(batch, (a, b) => a.id.CompareTo(b.id));
                foreach (MonoBehaviour b in batch)
                {
                    if (!b.started && b.live && !b.destroyed)
                    {
                        b.started = true;
                        Messages.Send(b, "Start");
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.live && b.started && !b.destroyed)
                    Messages.Send(b, message);
            }
        }

        /// <summary>Sends a physics message to the live behaviours of an object.</summary>
        internal static void SendTo(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && b.live && !b.destroyed)
                    Messages.Send(b, message, arg);
            }
        }

        static void RunInvokes()
        {
            while (true)
            {
                Invocation next = null;
                foreach (Invocation i in invokes)
                {
                    if (i.due <= time + Epsilon && (next == null || i.due < next.due))
                        next = i;
                }
                if (next == null)
                    return;
                MonoBehaviour b = next.owner;
                if (next.period > 0f && !b.destroyed && b.gameObject.activeInHierarchy)
                    next.due += next.period;
                else
                    invokes.Remove(next);
                if (b.destroyed || !b.gameObject.activeInHierarchy)
                    continue;
                if (!Messages.Send(b, next.method))
                    Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + next.method + " couldn't be called.");
            }
        }

        static void RunCoroutines()
        {
            for (int i = 0; i < coroutines.Count; i++)
            {
                Coroutine c = coroutines[i];
                if (c.done || c.inner != null || FrameCount < c.frame || (c.until >= 0 && time + Epsilon < c.until))
                    continue;
                Step(c);
            }
        }

        /// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
        internal static void Step(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                c.done = true;
            if (c.done)
                return;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Messages.LogException(e);
                more = false;
            }
            if (c.done)
                return;
            if (!more)
            {
                c.done = true;
                Coroutine w = c.waiter;
                if (w != null && ReferenceEquals(w.inner, c))
                {
                    w.inner = null;
                    Step(w);
                }
                return;
            }
            object yielded = c.routine.Current;
            c.frame = FrameCount + 1;
            c.until = yielded is WaitForSeconds wait ? time + wait.seconds : -1;
            c.inner = null;
            if (yielded is Coroutine inner && !inner.done)
            {
                c.inner = inner;
                inner.waiter = c;
            }
        }
    }
}
