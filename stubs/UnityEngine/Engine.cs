// Stand-in for the Unity engine's player loop: not Unity's code. It keeps the live objects, loads
// the scenes that the example registers, and steps frames with a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop: scene loads, Awake, Start, Update, coroutines, tweens and timed destroys.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Seconds of game time that one frame lasts.
        /// </summary>
        public const float FrameTime = 0.02f;

        /// <summary>
        /// Every line written for what a player would hear or see.
        /// </summary>
        public static readonly List<string> Lines = new List<string>();

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Component> awakeLater = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double at)> timedDestroys = new List<(Object, double)>();
        static string sceneToLoad;
        static bool building;

        /// <summary>
        /// Game time in seconds since the engine started.
        /// </summary>
        internal static double Time { get; private set; }

        /// <summary>
        /// Name of the scene loaded last.
        /// </summary>
        public static string SceneName { get; private set; }

        /// <summary>
        /// Registers the builder that makes the named scene's objects.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Destroys every object and forgets time, tweens and coroutines.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in Objects.ToArray())
            {
                g.destroyed = true;
            }
            Objects.Clear();
            awakeLater.Clear();
            coroutines.Clear();
            timedDestroys.Clear();
            DG.Tweening.DOTween.KillAll();
            Lines.Clear();
            sceneToLoad = null;
            SceneName = null;
            Time = 0;
        }

        /// <summary>
        /// Writes a line to standard output and keeps it in Lines.
        /// </summary>
        public static void Say(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        internal static void RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered.");
            }
            sceneToLoad = name;
        }

        /// <summary>
        /// Runs frames until the given seconds of game time have passed.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Step()
        {
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.awoken && !b.started && b.gameObject.activeInHierarchy && !b.gameObject.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started && b.gameObject.activeInHierarchy && !b.gameObject.destroyed)
                {
                    Call(b, "Update");
                }
            }
            Time += FrameTime;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (Time >= c.resumeAt - 1e-6)
                {
                    Resume(c);
                }
            }
            DG.Tweening.DOTween.Update(FrameTime);
            foreach (var d in timedDestroys.ToArray())
            {
                if (Time >= d.at - 1e-6)
                {
                    timedDestroys.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            Objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
        }

        static void Load(string name)
        {
            sceneToLoad = null;
            foreach (GameObject g in Objects)
            {
                if (!g.transform.root.gameObject.persistent)
                {
                    g.destroyed = true;
                }
            }
            Objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            DG.Tweening.DOTween.KillOrphans();
            SceneName = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (Component c in awakeLater.ToArray())
            {
                Awaken(c);
            }
            awakeLater.Clear();
            Say("scene loaded: " + name);
        }

        internal static void Add(GameObject g)
        {
            Objects.Add(g);
        }

        /// <summary>
        /// Calls Awake on a component added to an active object; while a scene is built, after
        /// the whole scene is made.
        /// </summary>
        internal static void Added(Component c)
        {
            if (building)
            {
                awakeLater.Add(c);
            }
            else
            {
                Awaken(c);
            }
        }

        internal static void Awaken(Component c)
        {
            if (!c.awoken && c.gameObject.activeInHierarchy && !c.gameObject.destroyed)
            {
                c.awoken = true;
                c.OnAwake();
            }
        }

        internal static void Call(object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null)
            {
                m.Invoke(target, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (c.owner.gameObject.destroyed || !c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = Time + (wait == null ? FrameTime : wait.seconds);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t <= 0)
            {
                DestroyNow(obj);
            }
            else
            {
                timedDestroys.Add((obj, Time + t));
            }
        }

        static void DestroyNow(Object obj)
        {
            GameObject g = obj as GameObject;
            if (g == null)
            {
                return;
            }
            g.destroyed = true;
            for (int i = 0; i < g.transform.childCount; i++)
            {
                DestroyNow(g.transform.GetChild(i).gameObject);
            }
        }

        internal static List<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Objects.ToArray())
            {
                if (!g.destroyed)
                {
                    found.AddRange(g.GetComponents<T>());
                }
            }
            return found;
        }

        internal static T FindLive<T>() where T : Component
        {
            foreach (T c in Live<T>())
            {
                if (c.gameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return null;
        }
    }
}
