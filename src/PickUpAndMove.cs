/*
 * Lets a character highlight, carry and drop boxes and use EMP boxes and doors through a short
 * linecast toward grabDetect. Each Update clears last frame's highlights, casts again, highlights
 * a Grabbable or a parent EMPBoxScript on the hit, then handles Space: grab, open a container,
 * open a door, or drop what is held. A held object is made kinematic and moved to boxHolder every
 * frame until dropped.
 */
using UnityEngine;

public class PickUpAndMove : MonoBehaviour
{
    public Transform grabDetect;
    public Transform boxHolder;
    public bool grabbed = false;
    public Grabbable objectGrabbed;
    public EMPBoxScript empBox;
    public Grabbable objectToGrab;
    public LayerMask ignoreLayer;

    public Animator animator;

    // Update is called once per frame
    void Update()
    {
        // This uses the previous frame's targets, before they are cleared below, so the Space hint
        // hides after a frame with nothing in reach.
        if (objectToGrab == null && empBox == null)
        {
            DisplayHint.instance.Hide(Hint.Space);
        }
        if (objectToGrab != null)
        {
            objectToGrab.HideOutline();
            objectToGrab = null;
        }
        if (empBox != null)
        {
            empBox.HideOutline();
            empBox = null;
        }

        // ~ignoreLayer inverts the mask, so the cast hits every layer except those in ignoreLayer.
        RaycastHit2D ray = Physics2D.Linecast(transform.position, grabDetect.position, ~ignoreLayer);
        // While holding, no new target is set, so objectToGrab stays null and Space always drops.
        if (!grabbed)
        {
            animator.SetBool("isHolding", false);
            if (ray.collider != null)
            {
                objectToGrab = ray.collider.GetComponent<Grabbable>();
                if (objectToGrab != null)
                {
                    objectToGrab.DisplayOutline();
                }

                if (ray.collider.gameObject.transform.parent != null)
                {

                    empBox = ray.collider.gameObject.transform.parent.GetComponent<EMPBoxScript>();
                    if (empBox != null)
                    {
                        empBox.DisplayOutline();
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (!grabbed)
            {
                if (objectToGrab != null)
                {

                    Debug.Log("Object Grabbed");
                    grabbed = true;
                    objectGrabbed = objectToGrab;
                    // Kinematic keeps physics from pulling the box away from boxHolder while it is
                    // carried.
                    objectGrabbed.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                    objectGrabbed.OnGrab();
                    objectToGrab = null;
                }
                else if (ray.collider != null && ray.collider.tag == "ContainerBox")
                {
                    StartCoroutine(ray.collider.gameObject.transform.parent.GetComponent<EMPBoxScript>().OpenBox());
                }
                else if (ray.collider != null && ray.collider.tag == "Door")
                {
                    Debug.Log("door opened");
                    ray.collider.gameObject.transform.GetComponent<DoorScript>().OpenDoor();
                }
            }
            else
            {
                Debug.Log("Object Dropped");
                grabbed = false;
                objectGrabbed.OnDrop();
                // carried is cleared here and not set again below, because grabbed is already
                // false this frame.
                objectGrabbed.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                objectGrabbed.GetComponent<BoxScript>().carried = false;
                
            }

        }
        if (grabbed == true)
        {
            animator.SetBool("isHolding", true);
            Debug.Log("Object grabbed" + objectGrabbed.name);
            // Held objects need Rigidbody2D and BoxScript components, since grab, carry and drop
            // each fetch them.
            objectGrabbed.gameObject.transform.position = boxHolder.position;
            objectGrabbed.GetComponent<BoxScript>().carried = true;
        }
    }

    void OnDrawGizmos()
    {
        RaycastHit2D ray = Physics2D.Linecast(transform.position, grabDetect.position, ~ignoreLayer);

        if (ray.collider != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, ray.point);
        }
        else
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, grabDetect.position);
        }
    }
}
