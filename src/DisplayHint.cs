using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The key hint on screen. Each Hint's object is kept at the Hint's value in hints.
/// </summary>
public class DisplayHint : MonoBehaviour
{
    public static DisplayHint instance;
    public List<GameObject> hints = new List<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    public void Display(Hint hint)
    {
        hints[(int)hint].SetActive(true);
    }

    public void Hide(Hint hint)
    {
        hints[(int)hint].SetActive(false);
    }
}
