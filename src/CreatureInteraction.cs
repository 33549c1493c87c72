/*
 * Lets the creature move between two vents: when GameManager reports a vent in range and Space is
 * pressed, it dissolves the creature, waits timeInVent seconds hidden, moves it to the other vent
 * and restores it before giving controls back.
 */
using System.Collections;
using UnityEngine;

public class CreatureInteraction : MonoBehaviour
{
    public Creature creatureScript;

    public GameObject creatureObject;
    public Transform ventRoom3;
    public Transform ventBedroom;
    public float timeInVent = 0.5f;

    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.ventInRange && Input.GetKeyDown(KeyCode.Space))
        {
            Teleport();
        }

    }

    public void Teleport()
    {

        Debug.Log(gameObject.name + "grate activated at position " + gameObject.transform.position);
        StartCoroutine(TeleportCreature());

    }

    private IEnumerator TeleportCreature()
    {
        creatureScript.DisableControls();

        creatureScript.dissolve.StartDissolve();

        while (creatureScript.dissolve.fade != 0)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(timeInVent);

        // The destination depends on this object's height: above 4 goes to the bedroom vent, below
        // -40 to ventRoom3, and anything between leaves the creature where it was.
        if (transform.position.y > 4)
        {
            creatureObject.transform.position = ventBedroom.position;
        }
        else if (transform.position.y < -40)
        {
            creatureObject.transform.position = ventRoom3.position;
        }


        creatureScript.dissolve.StartRestore();

        while (creatureScript.dissolve.fade != 1)
        {
            yield return new WaitForEndOfFrame();
        }

        creatureScript.EnableControls();


    }


}
