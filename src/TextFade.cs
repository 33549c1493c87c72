/*
 * Fades the menu button text and title to transparent while hiding the menu canvas. Each frame
 * ToBlack lowers both alphas by fadeSpeed × deltaTime. At 5 per second, text starting at alpha 1
 * disappears in about 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TextFade : MonoBehaviour
{
    private int fadeSpeed = 5;
    public TextMeshProUGUI buttonText;
    public TextMeshProUGUI title;
    public Canvas menu;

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
        menu.gameObject.SetActive(false);
    }

    public IEnumerator ToBlack()
    {
        Color buttonColor = buttonText.color;
        Color titleColor = title.color;
        // The loop ends as soon as either text's alpha reaches 0 or below.
        while (buttonText.color.a > 0 && title.color.a > 0)
        {
            float fadeAmountButton = buttonColor.a - (fadeSpeed * Time.deltaTime);
            float fadeAmountTitle = titleColor.a - (fadeSpeed * Time.deltaTime);

            buttonColor = new Color(buttonColor.r, buttonColor.g, buttonColor.b, fadeAmountButton);
            buttonText.color = buttonColor;

            titleColor = new Color(titleColor.r, titleColor.g, titleColor.b, fadeAmountTitle);
            title.color = titleColor;

            yield return null;
        }
    }
}
