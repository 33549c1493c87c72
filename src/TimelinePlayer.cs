/*
 * Plays this object's PlayableDirector when StartTimeLine is called, and loads Level1 whenever the
 * director stops.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

public class TimelinePlayer : MonoBehaviour
{
    private PlayableDirector director;

    public GameObject controlPanel;

    private void Awake()
    {
        // This needs a PlayableDirector on the same GameObject, or the subscription below throws.
        director = GetComponent<PlayableDirector>();
        director.stopped += Director_Stopped;
    }

    void Update()
    {
        
    }

    public void StartTimeLine()
    {
        director.Play();
    }

    private void Director_Stopped(PlayableDirector obj)
    {
        SceneManager.LoadScene("Level1");
    }
}
