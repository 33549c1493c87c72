// Stand-in for the packages the game uses beside the engine: TextMeshPro (TMPro), Easy Performant
// Outline (EPOOutline), Timeline's PlayableDirector (UnityEngine.Playables) and the UI event
// handlers (UnityEngine.EventSystems). They keep what the game sets; nothing is drawn.
using System;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace EPOOutline
{
    public class Outlinable : Behaviour { }
}

namespace UnityEngine.Playables
{
    /// <summary>Plays for duration seconds of game time, then stops and raises stopped.</summary>
    public class PlayableDirector : Behaviour
    {
        public double duration;
        public double time;
        bool playing;
        public event Action<PlayableDirector> stopped;

        public void Play()
        {
            playing = true;
            time = 0;
        }

        internal void Advance()
        {
            if (!playing) return;
            time += Time.deltaTime;
            if (time < duration - 1e-6) return;
            playing = false;
            stopped?.Invoke(this);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
