// Stand-in for UnityEngine's rendering, sound, animation, camera, UI canvas and editor-drawing
// types: they keep what the game sets, for the host to print. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material
    {
        internal readonly SortedDictionary<string, float> floats = new SortedDictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
    }

    public class Renderer : Component
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        Material own;
        public Material material => own ??= new Material();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        /// <summary>
        /// pitch is kept but isPlaying ignores it, whereas in Unity a pitch other than 1 changes
        /// how long a clip plays.
        /// </summary>
        public float pitch = 1;
        bool playing;
        double startedAt;

        /// <summary>From Play until the clip's length has passed; always, with loop.</summary>
        public bool isPlaying => playing && (loop || Engine.Now < startedAt + clip.length - 1e-6);

        public void Play()
        {
            playing = true;
            startedAt = Engine.Now;
        }

        public void Stop() => playing = false;

        /// <summary>
        /// Only prints the clip's name, where Unity plays it.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) => Engine.Out.WriteLine("sound " + oneShot.name);
    }

    public class Animator : Behaviour
    {
        internal readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var value) ? (float)value : 0;
        public bool GetBool(string name) => values.TryGetValue(name, out var value) && (bool)value;
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Prints the line with z dropped; Unity draws it in the scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) => Engine.Out.WriteLine($"line {(Vector2)from} -> {(Vector2)to} {color}");
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Unused by the game; it makes the namespace that SoundManager imports.</summary>
    public class AudioMixer : Object { }
}
