// Plain stand-in of the Unity engine: the engine's part, run by the host (the example or a test).
// Engine is a stand-in-only class; Time, WaitForSeconds and Input are the engine's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;
        static double time;

        class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public double resumeAt;
        }

        /// <summary>
        /// One frame: Start before a script's first Update, Update, the next step of each
        /// coroutine, then the destroys and the scene load asked for in the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            // This sums the host's unscaled frame times rather than reading a clock, so unlike
            // Unity's real-time value it does not move between frames.
            Time.realtimeSinceStartup += deltaTime;
            time += Time.deltaTime;
            Input.NextFrame(true);
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started && Live(script))
                {
                    script.started = true;
                    if (Send(script, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(script, routine);
                    }
                }
            }
            // Only Update is sent each frame; unlike Unity, no FixedUpdate or LateUpdate is ever
            // called.
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && Live(script))
                {
                    Send(script, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // A coroutine ends with its object, or when its object is deactivated.
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.active)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.frame != frameCount && time >= coroutine.resumeAt - 1e-5)
                {
                    Step(coroutine);
                }
            }
            foreach (Object obj in destroys.ToArray())
            {
                DestroyNow(obj);
            }
            destroys.Clear();
            SceneManager.LoadPending();
            Input.NextFrame(false);
        }

        /// <summary>
        /// Ends every object and coroutine and resets time, so that each test starts clean.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject obj in objects.ToArray())
            {
                DestroyNow(obj);
            }
            coroutines.Clear();
            destroys.Clear();
            frameCount = 0;
            time = 0;
            Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.NextFrame(false);
            SceneManager.Reset();
            Application.Reset();
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.active;
        }

        internal static void Awake(MonoBehaviour script)
        {
            script.awoken = true;
            Send(script, "Awake");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        // yield return null or any other value waits a frame; WaitForSeconds waits game time.
        static void Step(Coroutine coroutine)
        {
            coroutine.frame = frameCount;
            bool more = false;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            // Unity would run a yielded IEnumerator to its end as a nested coroutine before
            // resuming; here that enumerator is never stepped.
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>
        /// Calls a script's method by name, public or not; as in Unity, an exception is logged and
        /// the frame goes on.
        /// </summary>
        internal static object Send(MonoBehaviour script, string methodName)
        {
            if (!methods.TryGetValue((script.GetType(), methodName), out MethodInfo method))
            {
                for (Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(script.GetType(), methodName)] = method;
            }
            try
            {
                return method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return null;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    DestroyNow(component);
                }
                objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour script && script.awoken)
                {
                    if (Live(script))
                    {
                        Send(script, "OnDisable");
                    }
                    Send(script, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Only Escape is defined, whereas Unity's KeyCode names every key, so no other key can be
    /// pressed or tested here.
    /// </summary>
    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// Stand-in only: the host presses a key, which is down during the next frame only.
        /// </summary>
        public static void SetKeyDown(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void NextFrame(bool starting)
        {
            down.Clear();
            if (starting)
            {
                down.UnionWith(pressed);
            }
            pressed.Clear();
        }
    }
}
