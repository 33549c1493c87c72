// The host's part of a frame and the pointer: runs one command of ../shared/STANDIN.md against the
// loaded scene and prints what it shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EPOOutline;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Commands
{
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // With no second word the count is 1, so "wait" runs one frame and "wait 0" runs none. A
        // second word that is not an integer makes int.Parse throw, and Run does not catch it.
        int count = words.Length > 1 ? int.Parse(words[1]) : 1;
        // Level1 sets Scenes.button to null, so hover and leave find an empty list there. The ==
        // goes through UnityEngine.Object, so a destroyed button also counts as null.
        var button = Scenes.button == null ? new List<Component>() : Scenes.button.components;
        switch (words[0])
        {
            case "wait":
                for (int i = 0; i < count; i++) Engine.Frame(null, false);
                break;
            case "hover":
                // ToList takes a snapshot before any handler runs, so a handler that adds
                // components cannot disturb the loop. Each handler gets its own new, empty
                // PointerEventData.
                foreach (var handler in button.OfType<IPointerEnterHandler>().ToList()) handler.OnPointerEnter(new PointerEventData());
                break;
            case "leave":
                foreach (var handler in button.OfType<IPointerExitHandler>().ToList()) handler.OnPointerExit(new PointerEventData());
                break;
            case "click":
                // Level1 clears click, so there this does nothing.
                Scenes.click?.Invoke();
                break;
            case "show":
                Show();
                break;
            case "gizmos":
                // Only behaviours whose object is active in the hierarchy get the gizmo messages;
                // enabled is not checked. Engine.Call does nothing for a type that lacks the
                // method.
                foreach (var behaviour in Engine.components.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList())
                {
                    Engine.Call(behaviour, "OnDrawGizmos");
                    Engine.Call(behaviour, "OnDrawGizmosSelected");
                }
                break;
            default:
                // Enum.TryParse is case-sensitive here, so "space" is unknown and "Space 3" runs
                // three frames with Space held. Only the first of those frames marks the key as
                // pressed, so GetKeyDown is true once while GetKey is true all three times. A
                // numeric word also parses, so "1" acts as E.
                if (!Enum.TryParse(words[0], out KeyCode key)) Engine.Out.WriteLine("unknown command: " + line);
                else for (int i = 0; i < count; i++) Engine.Frame(key, i == 0);
                break;
        }
    }

    /// <summary>One line for each active object that shows or plays something, the camera among them.</summary>
    static void Show()
    {
        // This makes the F2 formats and the number output below use '.' on any machine. The
        // setting stays in force for the rest of the process.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Lines come out in the order the objects were created in the scene.
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var parts = new List<string>();
            foreach (var component in o.components)
            {
                switch (component)
                {
                    case SpriteRenderer renderer:
                        // A missing sprite prints an empty name. Each material float adds "
                        // key=value", so the creature shows " _Fade=1.00".
                        parts.Add($"sprite {renderer.sprite?.name} a={renderer.color.a:F2}" + string.Concat(renderer.material.floats.Select(f => $" {f.Key}={f.Value:F2}")));
                        break;
                    case TextMeshProUGUI text:
                        parts.Add($"text \"{text.text}\" {text.color}");
                        break;
                    // Outlines and audio sources are listed only while enabled or playing, so a
                    // missing "outline" means it is off.
                    case Outlinable outline when outline.enabled:
                        parts.Add("outline");
                        break;
                    case AudioSource source when source.isPlaying:
                        // A muted source that is playing is still listed, with " muted" added, as
                        // the dark music is.
                        parts.Add($"audio {source.clip.name}" + (source.mute ? " muted" : ""));
                        break;
                    case Animator animator:
                        parts.Add("animator" + string.Concat(animator.values.Select(v => $" {v.Key}={v.Value}")));
                        break;
                    case Camera camera:
                        parts.Add($"camera size {camera.orthographicSize}");
                        break;
                }
            }
            // The cast to Vector2 drops z and prints two decimals, so the line reads "Human (0.00,
            // -1.50) sprite girl a=1.00, ..." with parts joined by ", ". An object with no listed
            // parts prints nothing.
            if (parts.Count > 0) Engine.Out.WriteLine($"{o.name} {(Vector2)o.transform.position} {string.Join(", ", parts)}");
        }
    }
}
