/*
 * A keycard door that reacts to OpenDoor by checking GameManager.instance.hasKeyCard. With the
 * card, the first call plays the accepted sound and shows the open sprite. A later call ends the
 * game instead. Without the card, a coroutine plays the refused sound and shows the no-card sprite
 * for doorTimer seconds before switching back to the closed sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorScript : MonoBehaviour
{
    public Sprite doorClosed;
    public Sprite doorNoCard;
    public Sprite doorOpen;
    private float doorTimer = 1.5f;
    private bool doorIsOpen = false;

    public AudioClip doorOpenSound;
    public AudioClip cardSwipeSound;
    public AudioClip cardGoodSound;
    public AudioClip cardBadSound;

    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {

    }

    public void OpenDoor()
    {
        if (GameManager.instance.hasKeyCard == true)
        {
            if (doorIsOpen == false)
            {
                SoundManager.instance.PlaySFX(cardGoodSound);
                gameObject.GetComponent<SpriteRenderer>().sprite = doorOpen;
                doorIsOpen = true;
            }
            else
            {
                // Reached only once an earlier call has opened the door, so using the open door
                // with the card finishes the game.
                GameManager.instance.EndGame();
            }
        }
        else
        {
            StartCoroutine(ErrorNoCard());
        }
    }

    IEnumerator ErrorNoCard()
    {
        SoundManager.instance.PlaySFX(cardBadSound);
        gameObject.GetComponent<SpriteRenderer>().sprite = doorNoCard;
        yield return new WaitForSeconds(doorTimer);
        gameObject.GetComponent<SpriteRenderer>().sprite = doorClosed;
    }
}
