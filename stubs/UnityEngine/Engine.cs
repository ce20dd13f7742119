// The host's handle on the engine stand-in: the scene's objects, the frame loop, level loads and reset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static Action<string> LevelLoader;
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<LevelLoad> levelQueue = new List<LevelLoad>();
        internal static bool inEndOfFrame;
        static readonly List<Action> later = new List<Action>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static int deferDepth;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal class LevelLoad
        {
            public string name;
            public bool additive;
            public int frame;
            public AsyncOperation op;
        }

        public static void Run(int frames, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step(deltaTime);
        }

        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            Action[] calls = later.ToArray();
            later.Clear();
            foreach (Action a in calls) a();
            RunStarts();
            // Sent once per Step whatever deltaTime is, where Unity runs FixedUpdate zero or more
            // times a frame by its fixed timestep.
            Broadcast("FixedUpdate");
            Physics.Simulate();
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            foreach (Coroutine c in coroutines.ToArray()) c.Tick(false);
            RunStarts();
            Broadcast("LateUpdate");
            // One OnGUI call per frame here; Unity may call it several times a frame, for layout,
            // repaint and input events.
            Broadcast("OnGUI");
            GUI.EndFrame();
            inEndOfFrame = true;
            foreach (Coroutine c in coroutines.ToArray()) c.Tick(true);
            inEndOfFrame = false;
            RunDestroys();
            RunLevelLoads();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) go.Kill();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            levelQueue.Clear();
            later.Clear();
            deferred.Clear();
            deferDepth = 0;
            QuitRequested = false;
            Time.Reset();
            Random.Reset();
            Input.Reset();
            GUI.EndFrame();
            Physics.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
        }

        public static List<GameObject> RootObjects()
        {
            return objects.FindAll(go => go.transform.parent == null);
        }

        // Runs a call at the start of the next frame (a message from outside, e.g. the Java side).
        internal static void Later(Action call) { later.Add(call); }

        // Holds back Awake/OnEnable of what is made until the whole batch (a level, a clone) exists.
        internal static IDisposable Defer()
        {
            deferDepth++;
            return new Releaser();
        }

        sealed class Releaser : IDisposable
        {
            public void Dispose()
            {
                if (--deferDepth > 0) return;
                MonoBehaviour[] batch = deferred.ToArray();
                deferred.Clear();
                foreach (MonoBehaviour mb in batch) Sync(mb);
            }
        }

        // Brings a component's life messages in line with its object's activity and its enabled flag.
        internal static void Sync(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.go.inWorld) return;
            if (deferDepth > 0)
            {
                if (!deferred.Contains(mb)) deferred.Add(mb);
                return;
            }
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake", null);
                if (mb.destroyed) return;
                active = mb.go.activeInHierarchy;
            }
            bool want = active && mb.enabledField;
            if (want && !mb.live)
            {
                mb.live = true;
                Messages.Call(mb, "OnEnable", null);
            }
            else if (!want && mb.live)
            {
                mb.live = false;
                Messages.Call(mb, "OnDisable", null);
            }
            if (!active) mb.StopAllCoroutines();
        }

        internal static void SyncTree(Transform root)
        {
            foreach (Transform t in Tree(root))
                foreach (Component c in t.gameObject.components.ToArray()) Sync(c);
        }

        // The transform and all below it, depth first, in child order.
        internal static List<Transform> Tree(Transform root)
        {
            List<Transform> list = new List<Transform>();
            Stack<Transform> todo = new Stack<Transform>();
            todo.Push(root);
            while (todo.Count > 0)
            {
                Transform t = todo.Pop();
                list.Add(t);
                for (int i = t.children.Count - 1; i >= 0; i--) todo.Push(t.children[i]);
            }
            return list;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.live || mb.destroyed) continue;
                mb.started = true;
                Messages.Call(mb, "Start", null);
            }
        }

        // Sends a life message to every started, enabled behaviour on an active object.
        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed && Messages.Has(mb, message)) Messages.Call(mb, message, null);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.due || !invokes.Contains(i)) continue;
                if (i.rate < 0f) invokes.Remove(i);
                else i.due += Math.Max(i.rate, 0.0001f);
                if (!Messages.Call(i.owner, i.method, null))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
            {
                if (d.Value > Time.time) continue;
                destroyQueue.Remove(d);
                Object.DestroyImmediate(d.Key);
            }
        }

        static void RunLevelLoads()
        {
            foreach (LevelLoad l in levelQueue.ToArray())
            {
                if (l.frame >= Time.frameCount && l.op != null) continue;
                levelQueue.Remove(l);
                if (!l.additive)
                    foreach (GameObject go in RootObjects())
                        if (!go.keepOnLoad) go.Kill();
                int index = Application.LevelIndex(l.name);
                using (Defer())
                {
                    try
                    {
                        // The scene is whatever the host's LevelLoader builds; with no loader set,
                        // a non-additive load still kills the old roots and leaves an empty level,
                        // unlike Unity, which builds the scene from its saved contents.
                        LevelLoader?.Invoke(l.name);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.live) Messages.Call(mb, "OnLevelWasLoaded", index);
                if (l.op != null) l.op.isDone = true;
            }
        }
    }
}
