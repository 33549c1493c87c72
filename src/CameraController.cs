/*
 * Moves an orthographic camera to follow one of two tagged characters and keeps its view inside
 * the current room's renderer bounds. The following field acts as a state: 1 tracks the girl, 2
 * the creature, and any other value, such as 3 while Transition runs, stops tracking. Each Update
 * first follows, then recomputes the room limits, then clamps, so the view edge never passes the
 * room edge. Transition slides the camera to the other character over transitionDuration and then
 * hands tracking back to Update.
 */
using System.Collections;

using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform human;
    public Transform monster;
    /// <summary>
    /// Starts at 1, so the girl is tracked from the first frame; GameManager reads 3 to block a new
    /// switch mid-slide.
    /// </summary>
    public int following = 1;

    private Vector3 target;
    private bool toMonster;

    public float transitionDuration = 1.0f;
    private float yLowerBound;
    private float yUpperBound;
    private float xLowerBound;
    private float xUpperBound;

    public Renderer bedroomBoundaries;
    public Renderer mainRoomBoundaries;

    private void Start()
    {
        human = GameObject.FindGameObjectWithTag("Girl").transform;
        monster = GameObject.FindGameObjectWithTag("Creature").transform;
    }

    private void Update()
    {
        if (following == 1)
        {
            transform.position = new Vector3(human.position.x, human.position.y, transform.position.z);
        }
        else if (following == 2)
        {
            transform.position = new Vector3(monster.position.x, monster.position.y, transform.position.z);
        }

        SetBoundaries();

        CheckBoundaries();

    }

    public IEnumerator Transition()
    {
        // The target is clamped with the limits from the latest Update and is fixed here, so the
        // slide does not follow the character while it runs.
        if (following == 1)
        {
            Vector3 temp = new Vector3(monster.position.x, monster.position.y, transform.position.z);

            if (temp.x < xLowerBound)
            {
                temp.x = xLowerBound;
            }
            else if (temp.x > xUpperBound)
            {
                temp.x = xUpperBound;
            }

            if (temp.y < yLowerBound)
            {
                temp.y = yLowerBound;
            }
            else if (temp.y > yUpperBound)
            {
                temp.y = yUpperBound;
            }
            target = temp;

            following = 3;
            toMonster = true;
        }
        else if (following == 2)
        {
            Vector3 temp = new Vector3(human.position.x, human.position.y, transform.position.z);

            if (temp.x < xLowerBound)
            {
                temp.x = xLowerBound;
            }
            else if (temp.x > xUpperBound)
            {
                temp.x = xUpperBound;
            }

            if (temp.y < yLowerBound)
            {
                temp.y = yLowerBound;
            }
            else if (temp.y > yUpperBound)
            {
                temp.y = yUpperBound;
            }
            target = temp;


            following = 3;
            toMonster = false;
        }

        float t = 0.0f;
        Vector3 startingPos = transform.position;
        while (t < 1.0f)
        {
            // deltaTime is already scaled, so t goes from 0 to 1 in about transitionDuration
            // seconds, e.g. 1 s at 60 fps adds about 0.0167 per frame.
            t += Time.deltaTime / transitionDuration;

            // Vector3.Lerp clamps t to 0..1, so the frame where t passes 1 puts the camera exactly
            // on target.
            transform.position = Vector3.Lerp(startingPos, target, t);
            yield return 0;
        }

        if (toMonster)
        {
            following = 2;
        }
        else
        {
            following = 1;
        }

    }

    private void SetBoundaries()
    {
        Camera cam = Camera.main;

        // Half of height and width is the camera's half-extent: orthographicSize 5 at aspect 16:9
        // gives height 10 and width 17.78, so a room spanning x 0..40 allows centres from 8.89 to
        // 31.11.
        float height = 2f * cam.orthographicSize;
        float width = height * cam.aspect;

        Renderer selectedRenderer;
        if (GameManager.instance.inMainRoom)
        {
            selectedRenderer = mainRoomBoundaries;
        }
        else
        {
            selectedRenderer = bedroomBoundaries;
        }


        yLowerBound = selectedRenderer.bounds.min.y + height / 2f;
        yUpperBound = selectedRenderer.bounds.max.y - height / 2f;

        xLowerBound = selectedRenderer.bounds.min.x + width / 2f;
        xUpperBound = selectedRenderer.bounds.max.x - width / 2f;
    }

    private void CheckBoundaries()
    {
        float clampedX = Mathf.Clamp(transform.position.x, xLowerBound, xUpperBound);
        float clampedY = Mathf.Clamp(transform.position.y, yLowerBound, yUpperBound);

        transform.position = new Vector3(clampedX, clampedY, transform.position.z);
    }
}
