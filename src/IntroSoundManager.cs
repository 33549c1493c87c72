using UnityEngine;

public class IntroSoundManager : MonoBehaviour
{
    public AudioSource musicIntro;
    public AudioSource musicIntroLoop;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Once the intro finishes, the loop starts and keeps playing from then on.
        if (!musicIntro.isPlaying && !musicIntroLoop.isPlaying)
        {
            musicIntroLoop.Play();
        }
    }
}
