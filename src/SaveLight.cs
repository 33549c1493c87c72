/*
 * A fixed light that, every frame, casts a one-ray-per-degree fan around its Z rotation. It passes
 * its own transform to OnTouchedSaveLight on each Creature that a ray hits first. The fan is
 * previewed in red in the editor when the object is selected.
 */
using UnityEngine;

public class SaveLight : MonoBehaviour
{
    public float rotationSpeed = 10f;
    public float minAngle;
    public float maxAngle;
    public float innerAngle = 45f;

    public bool increaseRotation = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        CheckCreatureUnderLight();
    }


    // check if a creature is under the light
    public void CheckCreatureUnderLight()
    {
        // innerAngle 45 gives 45 rays at offsets from -22.5 to 21.5 degrees. A Creature crossed by
        // several rays is called once per ray in the same frame.
        for (int i = 0; i < innerAngle; i++) {
            float angle = -innerAngle/2 + i;
            Vector3 pos = transform.position;
            // The 30-unit point minus the position is only a direction; the raycast itself is
            // unbounded.
            Vector3 point = FindPoint(transform.position, transform.eulerAngles.z - angle, 30) - pos;
            RaycastHit2D hit = Physics2D.Raycast(transform.position, point);
            if(hit.collider != null)
            {
                Creature creature = hit.collider.gameObject.GetComponent<Creature>();
                if (creature != null)
                {
                    creature.OnTouchedSaveLight(transform);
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
        // The +90 turns angle 0 toward +Y: (cos 90°, sin 90°) = (0, 1).
        float radians = (degrees+90) * Mathf.Deg2Rad;

        float x = Mathf.Cos(radians);
        float y = Mathf.Sin(radians);

        return (new Vector3(x, y, 0) * distance) + center;
    }
}
