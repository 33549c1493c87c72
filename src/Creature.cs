/*
 * Sends the creature back to its respawn point when light touches it and reports room changes to
 * the game manager. OnTouchedByLight starts ReturnToSpawn, which freezes the body, waits for
 * Dissolve to reach fade 0, eases the creature to respawnPosition, restores the sprite, and only
 * then re-enables controls. The touchedByLight flag stays set for that whole sequence, so further
 * light contacts are ignored until it ends. Trigger events on the object named Bedroom flip
 * GameManager's inMainRoom flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Creature : MonoBehaviour
{
    public Transform respawnPosition;
    public Dissolve dissolve;
    public float respawnTime = 0.5f;
    public bool touchedByLight = false;
    private bool isMoving = false;
    public Rigidbody2D rb;
    public BoxCollider2D boxCollider;
    public CharacterControllerV2 characterController;
    public GameManager gameManager;
    public float timer = 5f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        characterController = GetComponent<CharacterControllerV2>();
    }

    public void DisableControls()
    {
        // Kinematic with zero velocity and no collider, the body neither falls nor collides while
        // it dissolves or moves; input is removed only when the lights are off.
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        boxCollider.enabled = false;
        if (!gameManager.lightsAreOn)
        {
            characterController.enabled = false;
        }
    }

    public void EnableControls()
    {
        rb.isKinematic = false;
        boxCollider.enabled = true;
        if (!gameManager.lightsAreOn)
        {
            characterController.enabled = true;
        }
    }

    public void OnTouchedByLight()
    {

        if (touchedByLight)
        {
            return;
        }
        Debug.Log("Touched by light");
        touchedByLight = true;
        StartCoroutine(ReturnToSpawn());
    }
    private IEnumerator ReturnToSpawn()
    {

        DisableControls();

        dissolve.StartDissolve();

        // Dissolve snaps fade to exactly 0 at the end, so this exact comparison can end.
        while (dissolve.fade != 0)
        {
            yield return new WaitForEndOfFrame();
        }

        isMoving = true;
        Vector2 startPosition = transform.localPosition;
        bool reachedDestination = false;
        float elapsedTime = 0f;

        while (!reachedDestination)
        {
            //to ensure that the object does not move if it is way too close
            if (Vector2.Distance(transform.position, respawnPosition.position) < .01f)
            {
                reachedDestination = true;
                transform.position = respawnPosition.position;
                isMoving = false;
                break;
            }

            elapsedTime += Time.deltaTime;
            float fraction = elapsedTime / respawnTime;
            // Smootherstep 6f^5 - 15f^4 + 10f^3 eases the move in and out: f 0.25 gives about 0.10
            // and f 0.5 gives 0.5; past respawnTime the value exceeds 1, which Lerp clamps to the
            // destination.
            fraction = fraction * fraction * fraction * (fraction * (fraction * 6 - 15) + 10);
            transform.localPosition = Vector3.Lerp(startPosition, respawnPosition.position, fraction);
            yield return null;
        }
        isMoving = false;
        dissolve.StartRestore();

        while (dissolve.fade != 1)
        {
            yield return new WaitForEndOfFrame();
        }

        EnableControls();

        touchedByLight = false;
        
    }

    public void OnTouchedSaveLight(Transform position)
    {
        // Changes the point used by later respawns.
        respawnPosition = position;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        // Each line is timer * speed long, e.g. 5 * 2 gives 10 units on either side.
        Gizmos.DrawLine(transform.position, transform.position + Vector3.right * timer * characterController.speed);
        Gizmos.DrawLine(transform.position, transform.position + Vector3.left * timer * characterController.speed);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The inMainRoom check makes repeated enter events act once per crossing.
        if (collision.gameObject.name == "Bedroom" && gameManager.inMainRoom)
        {

            Debug.Log("Entered " + collision.gameObject.name);
            gameManager.inMainRoom = false;
            gameManager.InBedroom();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.gameObject.name == "Bedroom" && !gameManager.inMainRoom)
        {

            Debug.Log("Left " + collision.gameObject.name);
            gameManager.inMainRoom = true;
            gameManager.LeaveBedroom();
        }
    }
}
