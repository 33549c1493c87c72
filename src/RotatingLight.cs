/*
 * A light that sweeps around Z between minAngle and maxAngle every frame. It then casts a fan of
 * rays and calls OnTouchedByLight on each Creature that a ray hits first. The same fan is drawn in
 * red in the editor while the object is selected.
 */
using UnityEngine;

public class RotatingLight : MonoBehaviour
{
    public float rotationSpeed = 10f;
    public float minAngle;
    public float maxAngle;
    public float innerAngle = 45f;

    public bool increaseRotation;

    // Update is called once per frame
    void Update()
    {
        RotateLight();
        CheckCreatureUnderLight();
    }

    public void RotateLight()
    {
        float speed = rotationSpeed * Time.deltaTime;
        if (increaseRotation)
        {
            // eulerAngles.z is reported in 0–360, so the limits behave as written only inside that
            // range. An overshooting step snaps to the limit and reverses direction.
            if (transform.eulerAngles.z + speed >= maxAngle)
            {
                transform.rotation = Quaternion.Euler(0,0,maxAngle);
                increaseRotation = false;
                return;
            }
            else
            {
                transform.Rotate(new Vector3(0, 0, speed));
                return;
            }
        }
        else
        {
            if (transform.eulerAngles.z - speed <= minAngle)
            {
                transform.rotation = Quaternion.Euler(0,0,minAngle);
                increaseRotation = true;
                return;
            }
            else
            {
                transform.Rotate(new Vector3(0, 0, -speed));
                return;
            }
        }
    }

    // check if a creature is under the light
    public void CheckCreatureUnderLight()
    {
        // One ray per degree: with innerAngle 45, i runs from 0 to 44, giving offsets from -22.5
        // to 21.5 around the facing. A Creature hit by several rays is notified once per ray.
        for (int i = 0; i < innerAngle; i++) {
            float angle = -innerAngle/2 + i;
            Vector3 pos = transform.position;
            // Subtracting the position turns the 30-unit point into a direction. The raycast has
            // no length limit, so it can hit beyond 30 units.
            Vector3 point = FindPoint(transform.position, transform.eulerAngles.z - angle, 30) - pos;
            RaycastHit2D hit = Physics2D.Raycast(transform.position, point);
            if(hit.collider != null)
            {
                Creature creature = hit.collider.gameObject.GetComponent<Creature>();
                if (creature != null)
                {
                    creature.OnTouchedByLight();
                }
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        for (int i = 0; i < innerAngle; i++) {
            float angle = -innerAngle/2 + i;
            Vector3 pos = transform.position;
            Vector3 pointAngle = FindPoint(transform.position, transform.eulerAngles.z - angle, 30);
            Vector3 point = pointAngle - pos;
            RaycastHit2D hit = Physics2D.Raycast(transform.position, point);
            if(hit.collider != null)
            {
                Gizmos.DrawLine(transform.position, hit.point);
            }
            else
            {
                Gizmos.DrawLine(transform.position, pointAngle);
            }
        }
    }

    private Vector3 FindPoint(Vector3 center, float degrees, float distance)
    {
        // Adding 90 makes 0 degrees point along +Y: cos 90° and sin 90° give (0, 1).
        float radians = (degrees+90) * Mathf.Deg2Rad;

        float x = Mathf.Cos(radians);
        float y = Mathf.Sin(radians);

        return (new Vector3(x, y, 0) * distance) + center;
    }
}
