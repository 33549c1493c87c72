/*
 * Toggles between two sets of scene objects, regular lights and red lights, playing the same sound
 * on each change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightController : MonoBehaviour
{
    public List<GameObject> lights = new List<GameObject>();
    public List<GameObject> redLights = new List<GameObject>();

    public AudioClip lightSoundSFX;

    public void LightsOn()
    {
        Debug.Log("Lights On");
        SoundManager.instance.PlaySFX(lightSoundSFX);
        foreach (GameObject l in lights)
        {
            // l.gameObject on a GameObject is the object itself.
            l.gameObject.SetActive(true);
        }

        foreach (GameObject r in redLights)
        {
            r.gameObject.SetActive(false);
        }
    }

    public IEnumerator LightsOff()
    {
        SoundManager.instance.PlaySFX(lightSoundSFX);
        Debug.Log("light off");
        foreach (GameObject l in lights)
        {
            l.gameObject.SetActive(false);
        }

        foreach (GameObject r in redLights)
        {
            r.gameObject.SetActive(true);
        }

        // Lights come back on by themselves after GameManager.instance.switchTimer, the same wait
        // GameManager's switch uses.
        yield return new WaitForSeconds(GameManager.instance.switchTimer);
        LightsOn();
    }






}
