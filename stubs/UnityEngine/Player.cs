// NOT Unity API: the stand-in engine's own driver. It steps simulated frames of 1/60 s, sends the
// lifecycle messages, feeds pointer and keys, keeps the scene builders by name and hands log and
// sound lines to whoever listens (the host, the tests).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static int deferAwake, frame;
        static List<Object> toDestroy = new List<Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        internal static string activeScene = "";

        /// <summary>Every line the game logs (Debug.Log, print).</summary>
        public static event Action<string> Printed;
        /// <summary>Every clip an AudioSource starts.</summary>
        public static event Action<AudioClip> SoundPlayed;

        internal static void Print(string line)
        {
            if (Printed != null)
            {
                Printed(line);
            }
        }

        internal static void PlaySound(AudioClip clip)
        {
            if (SoundPlayed != null)
            {
                SoundPlayed(clip);
            }
        }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        public static IEnumerable<string> SceneNames { get { return scenes.Keys; } }

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => o.transform.parent == null).ToList(); }
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        /// <summary>Drops every object, tween, input and timer, then builds the scene and wakes it.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                throw new ArgumentException("unknown scene " + name);
            }
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            DG.Tweening.TweenRunner.Clear();
            Input.Clear();
            Physics2D.touching.Clear();
            // Unlike Unity, loading a scene puts timeScale back to 1 and Time.time back to 0.
            // Unity leaves both running across scene loads.
            Time.timeScale = 1;
            Time.time = 0;
            activeScene = name;
            deferAwake++;
            try
            {
                scenes[name]();
            }
            finally
            {
                deferAwake--;
            }
            foreach (GameObject go in Roots)
            {
                if (go.activeInHierarchy)
                {
                    Awaken(go);
                }
            }
            SceneManager.RaiseLoaded(name);
        }

        public static void SetPointer(Vector3 world)
        {
            Camera cam = Camera.main;
            Input.mousePosition = cam == null ? world : cam.WorldToScreenPoint(world);
        }

        public static void SetButton(bool down)
        {
            Input.button = down;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                Input.keys.Add(key);
            }
            else
            {
                Input.keys.Remove(key);
            }
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * 60));
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            frame++;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (Behaviour b in Live())
            {
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate and the physics step run exactly once per frame, with the frame's
            // deltaTime. Unity runs them on the fixed timestep, which can mean no runs or several
            // in one frame.
            if (Time.timeScale > 0)
            {
                Send(Live(), "FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
            }
            Input.SendMouseMessages();
            // No LateUpdate is sent after Update, while Unity sends it to enabled scripts every
            // frame.
            Send(Live(), "Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (invokes.Contains(i) && Time.time + 1e-4f >= i.due && Alive(i.owner))
                {
                    if (i.rate < 0)
                    {
                        invokes.Remove(i);
                    }
                    else
                    {
                        i.due += i.rate;
                    }
                    Call(i.owner, i.method);
                }
            }
            RunCoroutines(false);
            DG.Tweening.TweenRunner.Update(Time.deltaTime);
            foreach (GameObject go in objects.ToList())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToList())
                    {
                        c.Tick();
                    }
                }
            }
            RunCoroutines(true);
            // What OnDestroy destroys in turn goes at the end of the next frame.
            List<Object> due = toDestroy;
            toDestroy = new List<Object>();
            foreach (Object d in due)
            {
                DestroyNow(d);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (c.Ready(endOfFrame))
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Alive(Behaviour b)
        {
            return b != null && b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<Behaviour> Live()
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    live.AddRange(go.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken));
                }
            }
            return live;
        }

        static void Send(List<Behaviour> targets, string message)
        {
            foreach (Behaviour b in targets)
            {
                if (Alive(b) && b.started)
                {
                    Call(b, message);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (obj != null)
            {
                toDestroy.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Only OnDestroy is called here. Unity first sends OnDisable to an enabled
                // behaviour that is being destroyed.
                if (c is Behaviour && ((Behaviour)c).awoken)
                {
                    Call(c, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform)
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour && ((Behaviour)c).awoken)
                {
                    Call(c, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            objects.Remove(go);
        }

        /// <summary>Awake for every behaviour not yet awake in this now active hierarchy.</summary>
        internal static void Awaken(GameObject go)
        {
            if (deferAwake > 0 || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToList())
            {
                Awaken(c);
            }
            foreach (Transform child in go.transform)
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Awaken(Component c)
        {
            if (deferAwake > 0)
            {
                return;
            }
            Behaviour b = c as Behaviour;
            if (b != null && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            else if (c is ParticleSystem)
            {
                ((ParticleSystem)c).OnAwake();
            }
        }

        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // The most derived declaration of the message, private or public.
        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                return;
            }
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is System.Collections.IEnumerator && target is MonoBehaviour)
            {
                ((MonoBehaviour)target).StartCoroutine((System.Collections.IEnumerator)result);
            }
        }

        /// <summary>Sends a message to every script on the object, as animation events do.</summary>
        internal static void SendMessage(GameObject go, string name)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                Call(b, name);
            }
        }

        internal static void SendToScripts(GameObject go, string name, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                // Only enabled scripts on active objects get these messages. Unity sends trigger
                // and collision messages to disabled scripts too, so that a script can enable
                // itself in response.
                if (Alive(b))
                {
                    Call(b, name, args);
                }
            }
        }

        public static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }
    }
}
