/*
 * A grabbable box whose Start runs only the Grabbable setup, and whose collision-stay handler is
 * empty.
 */
using UnityEngine;


public class BoxScript : Grabbable
{
    public override void Start()
    {
        base.Start();
    }

    void OnCollisionStay2D(Collision2D collision)
    {
    }
}
