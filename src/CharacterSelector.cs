/*
 * Toggles player control between two character controllers, enabling the creature's vent
 * interaction only while the second one is active and playing the matching music cue.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour
{
    public int selectedCharacter = 1;

    public CharacterControllerV2 character1;
    public CharacterControllerV2 character2;
    public CreatureInteraction creatureInteraction;

    public CharacterSelector instance;

    private void Start()
    {
        // Only the first character takes input at start, matching selectedCharacter 1.
        character2.enabled = false;
    }

    private void Update()
    {

    }

    public void SwitchCharacter()
    {
        // Each call flips the choice, so two calls return control to the first character.
        if (selectedCharacter == 1)
        {
            character1.enabled = false;
            creatureInteraction.enabled = true;
            SoundManager.instance.PlayIntroDark();
            
            character2.enabled = true;
            character1.animator.SetFloat("speed", 0);
            selectedCharacter = 2;
        }
        else
        {
            character1.enabled = true;
            SoundManager.instance.PlayIntroLight();
            character2.animator.SetFloat("speed", 0);
            creatureInteraction.enabled = false;
            character2.enabled = false;
            selectedCharacter = 1;
        }
    }

    public void StayWithCreature()
    {
        // Hands control to the creature without touching selectedCharacter or the music.
        character1.enabled = false;
        character2.enabled = true;
        creatureInteraction.enabled = true;
    }




}
