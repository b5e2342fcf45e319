// Stand-in for the Unity engine: the frame loop, levels, input and GUI text that the host side drives.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Levels by name, each creating its objects in code.</summary>
        public static readonly Dictionary<string, System.Action> Levels = new Dictionary<string, System.Action>();
        /// <summary>The live objects of the scene, children too.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        /// <summary>The GUI text that OnGUI drew in the last frame, in order.</summary>
        public static readonly List<string> drawn = new List<string>();
        /// <summary>The button pressed and the GUI button clicked by the host, seen in the next frame.</summary>
        public static string pressed, clicked;
        internal static string pendingLevel;
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Destroys the scene's objects and builds the level registered under that name.</summary>
        public static void Load(string level)
        {
            foreach (GameObject o in scene.ToArray())
            {
                o.Remove();
            }
            Levels[level]();
        }

        /// <summary>Runs one frame of frameTime seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float frameTime)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            foreach (Component c in Components().Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            Touch();
            Each("Update");
            foreach (Coroutine r in routines.ToArray())
            {
                if (!r.owner.gameObject.live || (r.wait -= Time.deltaTime) <= 0 && !r.Step())
                {
                    routines.Remove(r);
                }
            }
            drawn.Clear();
            Each("OnGUI");
            foreach (Object o in pendingDestroys)
            {
                (o as GameObject)?.Remove();
            }
            pendingDestroys.Clear();
            pressed = clicked = null;
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
        }

        static List<Component> Components() => scene.SelectMany(o => o.components).ToList();

        static void Each(string method)
        {
            foreach (Component c in Components().Where(c => c.started))
            {
                Call(c, method);
            }
        }

        /// <summary>Sends OnTriggerEnter to both objects when two colliders, one a trigger, begin to overlap.</summary>
        static void Touch()
        {
            List<Collider> all = Components().OfType<Collider>().ToList();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        a.SendMessage("OnTriggerEnter", b);
                        b.SendMessage("OnTriggerEnter", a);
                    }
                }
            }
        }

        /// <summary>Calls a script's method by name, private too; an exception is written out.</summary>
        internal static void Call(object target, string method, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal float wait;

        /// <summary>Runs the routine to its next yield; false when it has ended.</summary>
        internal bool Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                System.Console.Error.WriteLine(e);
                return false;
            }
            wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
            return true;
        }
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
        /// <summary>The frame time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => buttonName == Engine.pressed;
    }

    public static class Application
    {
        /// <summary>Loads the level at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}
