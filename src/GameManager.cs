/*
 * Holds the shared game state and runs the light switch: in the main room, pressing E with the EMP
 * turns the lights off, gives control and the camera to the creature for switchTimer seconds,
 * shows a countdown, then switches back. GameManager.instance is set in Awake and read by other
 * components. Entering the bedroom cancels a running switch and forces the lights on, and
 * LeaveBedroom returns control to the girl.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public CharacterSelector characterSelector;
    public LightController lightController;
    public bool lightsAreOn = true;
    public bool hasEMP;
    public float switchTimer = 10f;
    public bool inMainRoom = true;
    private float seconds = 11f;

    public CameraController cameraController;

    public TextMeshProUGUI timerText;

    public bool hasKeyCard;
    public bool ventInRange;

    public Animator girlAnimator;

    public bool inBedroom;

    public static GameManager instance;
    public void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // OnBedroomEntered runs once per visit: inBedroom blocks repeats until LeaveBedroom clears
        // it.
        if (inMainRoom)
        {
            CheckControls();
        }
        else
        {
            if (!inBedroom)
            {
                OnBedroomEntered();
            }
        }
    }

    private void OnBedroomEntered()
    {

        inBedroom = true;
        // The switch, light and camera coroutines were all started on this component, so this also
        // cancels a pending switch back.
        StopAllCoroutines();
        timerText.gameObject.SetActive(false);
        seconds = switchTimer + 1;
        lightController.LightsOn();
        lightsAreOn = true;
    }

    private void CheckControls()
    {
        // following != 3 blocks a new switch while the camera is still sliding.
        if (hasEMP && lightsAreOn && Input.GetKeyDown(KeyCode.E) && cameraController.following != 3)
        {
            DisplayHint.instance.Hide(Hint.E);
            StartCoroutine(CharacterSwitch());
            StartCoroutine(lightController.LightsOff());
            girlAnimator.SetBool("pressButton", true);
            StartCoroutine(PressButtonFalse());
        }
        if (!lightsAreOn)
        {
            timerText.gameObject.SetActive(true);
            TimerUpdate();
        }
        else
        {
            timerText.gameObject.SetActive(false);
            // The extra second makes the display start at 10 for switchTimer 10: 11 minus elapsed
            // time floors to 10, 09 ... 01, reaching 01 in the final second before the switch
            // back.
            seconds = switchTimer + 1;
        }
    }


    private IEnumerator CharacterSwitch()
    {
        Debug.Log("Character Switch coroutine started");
        characterSelector.SwitchCharacter();

        StartCoroutine(cameraController.Transition());
        // Set here, not in CheckControls, so the timer starts on the same frame as the switch.
        lightsAreOn = false;

        yield return new WaitForSeconds(switchTimer);

        characterSelector.SwitchCharacter();

        StartCoroutine(cameraController.Transition());

        lightsAreOn = true;
    }


    private void TimerUpdate()
    {
        seconds -= Time.deltaTime;
        timerText.text = Mathf.FloorToInt(seconds).ToString("00");

    }

    public void InBedroom()
    {
        characterSelector.character1.enabled = false;
        characterSelector.character2.enabled = true;
        characterSelector.selectedCharacter = 2;

    }
    public void LeaveBedroom()
    {
        inBedroom = false;
        characterSelector.character1.enabled = true;
        characterSelector.character2.enabled = false;
        characterSelector.creatureInteraction.enabled = false;
        characterSelector.selectedCharacter = 1;
        // Tracking jumps straight back to the girl without a Transition.
        cameraController.following = 1;
    }

    private IEnumerator PressButtonFalse()
    {
        yield return new WaitForSeconds(3);
        girlAnimator.SetBool("pressButton", false);
    }

    public void EndGame()
    {
        SceneManager.LoadScene("End");
    }

}
