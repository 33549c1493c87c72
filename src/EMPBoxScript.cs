/*
 * A box that reveals an EMP device. OpenBox runs as a coroutine: it puts the open sprite on the
 * first child, which must have a SpriteRenderer. It then plays the sound and, after half a second,
 * hides box and shows device. The outline methods switch the highlight and show the Space hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EPOOutline;

public class EMPBoxScript : MonoBehaviour
{
    public GameObject box;
    public GameObject device;

    public GameManager gameManager;
    public Sprite openBoxSprite;
    public AudioSource boxOpen;
    public Outlinable outline;

    public IEnumerator OpenBox()
    {
        gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = openBoxSprite;

        boxOpen.Play();
        yield return new WaitForSeconds(0.5f);
        box.gameObject.SetActive(false);
        device.gameObject.SetActive(true);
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
