// Stand-in for the Unity player loop, scene loading (UnityEngine.SceneManagement), Time, Input,
// Random and Debug. The host (play/) registers the scenes, loads the first and runs the frames;
// a frame runs the steps of ../shared/STANDIN.md in order. Nothing is rendered or waited for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Playables;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        internal static int frame;

        internal static double Now => frame / 60.0;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>Destroys every object of the current scene and builds the one registered as scene.</summary>
        public static void Load(string scene)
        {
            foreach (var o in objects) o.dead = true;
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            Physics2D.contacts.Clear();
            sceneToLoad = null;
            Out.WriteLine("scene " + scene);
            scenes[scene]();
            Awaken();
        }

        /// <summary>One frame; key is pressed afresh when fresh, else held.</summary>
        public static void Frame(KeyCode? key, bool fresh)
        {
            frame++;
            held.Clear();
            pressed.Clear();
            if (key != null)
            {
                held.Add(key.Value);
                if (fresh) pressed.Add(key.Value);
            }
            Awaken();
            foreach (var b in Behaviours()) if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours()) if (b.started && Live(b)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= Now + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null) Call(i.owner, i.method);
            }
            foreach (var co in coroutines.ToList()) if (!co.done && co.owner != null && co.Due) co.Step();
            coroutines.RemoveAll(co => co.done);
            Physics2D.Simulate();
            Physics2D.Contacts();
            foreach (var director in components.OfType<PlayableDirector>().Where(Live).ToList()) director.Advance();
            foreach (var o in doomed) if (o is GameObject g) Remove(g); else o.dead = true;
            doomed.Clear();
            if (sceneToLoad != null) Load(sceneToLoad);
        }

        static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        static bool Live(Behaviour b) => b.enabled && !b.Gone && b.gameObject.activeInHierarchy;

        static void Awaken()
        {
            foreach (var c in components.ToList())
            {
                if (c.awoken || c.Gone || !c.gameObject.activeInHierarchy) continue;
                c.awoken = true;
                Call(c, "Awake");
            }
        }

        static void Remove(GameObject g)
        {
            g.dead = true;
            objects.Remove(g);
            components.RemoveAll(c => ReferenceEquals(c.gameObject, g));
            for (int i = 0; i < g.transform.childCount; i++) Remove(g.transform.GetChild(i).gameObject);
        }

        /// <summary>Calls a message found by name at any visibility, with or without its parameter.</summary>
        internal static void Call(object target, string message, object arg = null)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != null && method == null; t = t.BaseType) method = t.GetMethod(message, flags);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            Try(() =>
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
                return true;
            });
        }

        /// <summary>Prints an exception the game throws, as the engine's console does, and goes on.</summary>
        internal static bool Try(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Out.WriteLine(e.GetType().Name + ": " + e.Message);
                return false;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is always 1/60 here. In Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode { Space, E, LeftArrow, RightArrow, A, D }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);

        /// <summary>Only "Horizontal": -1 with LeftArrow or A held, +1 with RightArrow or D.</summary>
        public static float GetAxis(string axisName) =>
            (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed of 1 repeats the same numbers every run, unlike Unity's Random. The float
        /// Range here never returns max, whereas Unity's does.
        /// </summary>
        static readonly System.Random random = new System.Random(1);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene replaces the current one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
