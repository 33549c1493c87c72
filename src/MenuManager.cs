using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
  
    /// <summary>
    /// The name must match a scene added to the build settings, or loading fails at runtime.
    /// </summary>
    public void StartGame()
    {
        SceneManager.LoadScene("Level1");
    }
}
