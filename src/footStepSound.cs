/*
 * Chains random footstep clips while the character is active and grounded with nonzero horizontal
 * input, and mutes them otherwise. Stepping again starts a fresh clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class footStepSound : MonoBehaviour
{
    public List<AudioClip> stepSounds;
    private CharacterControllerV2 characterController;
    public AudioSource audioSource;

    void Start()
    {
        characterController = gameObject.GetComponent<CharacterControllerV2>();
    }

    void Update()
    {
        if (characterController.isActiveAndEnabled && characterController.horizontalInput != 0 && characterController.isGrounded){
            PlaySound();
        }
        else 
        {
            StopSound();
        }
    }

    public void PlaySound(){
        // Starts the chain only when none is pending, so the clip playing is not restarted.
        if (!IsInvoking("PlayList")) PlayList();
        audioSource.mute = false;
    }

    public void StopSound(){
        CancelInvoke();   
        audioSource.mute = true;
    }

    /// <summary>
    /// Each call picks a clip, plays it, and schedules itself after that clip's length. This forms
    /// a chain until CancelInvoke in StopSound breaks it. An empty stepSounds list throws here.
    /// </summary>
    private void PlayList(){
        audioSource.clip = stepSounds[Random.Range(0, stepSounds.Count)];
        audioSource.Play();
        Invoke("PlayList", audioSource.clip.length);
    }
}
