/*
 * Lowers this object's sprite alpha at 5 per second when Fade is called, taking about 0.2 s from
 * fully opaque, and leaves the object active afterwards.
 */
using System.Collections;
using UnityEngine;

public class FadeToBlack : MonoBehaviour
{
    public MenuManager menuManager;
    int fadeSpeed = 5;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Fade()
    {
        StartCoroutine(ToBlack());
    }

    public IEnumerator ToBlack()
    {
        var objectColor = gameObject.GetComponent<SpriteRenderer>().color;
        // The loop ends once the assigned alpha reaches 0 or below.
        while(gameObject.GetComponent<SpriteRenderer>().color.a > 0)
        {
            float fadeAmount = objectColor.a - (fadeSpeed * Time.deltaTime);
            objectColor = new Color(objectColor.r, objectColor.g, objectColor.b, fadeAmount);
            gameObject.GetComponent<SpriteRenderer>().color = objectColor;
            yield return null;
        }
    }
}
