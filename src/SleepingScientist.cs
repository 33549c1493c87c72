/*
 * A scientist that is outlined, with the Space hint, while something is inside its trigger.
 * Pressing Space there throws the key card once: the card object is activated and pushed with an
 * impulse of throwDirection times throwForce. keyCardThrown then keeps the outline off and blocks
 * further throws.
 */
using UnityEngine;
using EPOOutline;

public class SleepingScientist : MonoBehaviour
{
    private bool inRange = false;
    public GameObject KeyCard;
    public float throwForce = 2f;
    public Vector2 throwDirection;
    private bool keyCardThrown = false;
    public Outlinable outline;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Evaluated every frame, so the Space hint is requested again each frame while in range.
        if (inRange && !keyCardThrown)
        {
            DisplayOutline();
        }
        else
        {
            HideOutline();
        }

        if (inRange && !keyCardThrown && Input.GetKeyDown(KeyCode.Space))
        {
            ThrowKeyCard();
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

    /// <summary>
    /// This handler takes no collider, so any object entering or leaving the trigger changes
    /// inRange.
    /// </summary>
    void OnTriggerEnter2D()
    {
        inRange = true;
    }

    void OnTriggerExit2D()
    {
        inRange = false;
    }

    void ThrowKeyCard()
    {
        keyCardThrown = true;
        KeyCard.gameObject.SetActive(true);
        // For example, throwDirection (1, 1) with throwForce 2 gives an instant impulse of (2, 2).
        // KeyCard needs a Rigidbody2D.
        KeyCard.gameObject.GetComponent<Rigidbody2D>().AddForce(throwDirection * throwForce, ForceMode2D.Impulse);
    }

}
