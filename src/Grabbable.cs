/*
 * Base behaviour for objects the player can carry. Grabbing turns collider2d into a trigger, so
 * the object stops physically blocking while carried. Dropping makes it solid again. The outline
 * methods highlight it with the Space hint, and each step is skipped when its reference is null.
 */
using UnityEngine;
using EPOOutline;

public class Grabbable : MonoBehaviour
{
    public Rigidbody2D rb;
    public Outlinable outline;
    public bool visible = false;

    public bool carried = false;
    public Collider2D collider2d;
    // Start is called before the first frame update
    public virtual void Start()
    {
        Debug.Log("Grabbable Start");
        HideOutline();
        // Replaces any Inspector-assigned rb with this object's own Rigidbody2D, which is null if
        // there is none.
        rb = GetComponent<Rigidbody2D>();
    }

    public virtual void OnGrab()
    {
        if (collider2d != null)
        {
            DisplayHint.instance.Hide(Hint.Space);
            collider2d.isTrigger = true;
        }
    }

    public virtual void OnDrop()
    {
        if (collider2d != null)
        {
            collider2d.isTrigger = false;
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
