/*
 * Fades this object's sprite out from the start of the scene, lowering alpha by 1 per second so a
 * fully opaque cover is gone after about one second, then deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class FadeIn : MonoBehaviour
{

    int fadeInSpeed = 1;

    // Start is called before the first frame update
    void Start()
    {
        FadeInScene();
    }

    public void FadeInScene()
    {
        StartCoroutine(FadeScene());
    }


    public IEnumerator FadeScene()
    {
        var objectColor = gameObject.GetComponent<SpriteRenderer>().color;
        while (gameObject.GetComponent<SpriteRenderer>().color.a > 0)
        {
            float fadeAmount = objectColor.a - (fadeInSpeed * Time.deltaTime);
            objectColor = new Color(objectColor.r, objectColor.g, objectColor.b, fadeAmount);
            gameObject.GetComponent<SpriteRenderer>().color = objectColor;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
