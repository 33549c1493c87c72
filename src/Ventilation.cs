/*
 * A vent that opens while an object named Creature is inside its trigger. Entering sets
 * GameManager.ventInRange, plays the vent sound, and shows the open sprite and outline. Leaving
 * clears the flag, plays the sound again, restores the closed sprite and hides the outline.
 */
using UnityEngine;
using EPOOutline;

public class Ventilation : MonoBehaviour
{
    public Sprite openVent;
    public Sprite closedVent;

    public AudioClip ventAudio;
    public Outlinable outline;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Matching is by GameObject name, so renaming the creature in the scene stops the vent
        // from reacting.
        if (collision.gameObject.name == "Creature")
        {
            GameManager.instance.ventInRange = true;
            SoundManager.instance.PlaySFX(ventAudio);
            gameObject.GetComponent<SpriteRenderer>().sprite = openVent;
            DisplayOutline();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Creature")
        {
            GameManager.instance.ventInRange = false;
            SoundManager.instance.PlaySFX(ventAudio);
            gameObject.GetComponent<SpriteRenderer>().sprite = closedVent;
            HideOutline();
        }
    }

    public void DisplayOutline()
    {
        if (outline != null)
        {
            DisplayHint.instance.Display(Hint.Space);
            outline.enabled = true;
        }
    }

    public void HideOutline()
    {
        if (outline != null)
        {
            outline.enabled = false;
        }
    }
}
