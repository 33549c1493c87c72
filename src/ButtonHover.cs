/*
 * Swaps a TextMeshPro label between white while the pointer is over this UI element and a dark red
 * once the pointer leaves it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class ButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public TextMeshProUGUI buttonText;
    private Color32 white = new Color32(255, 255, 255, 255);
    private Color32 red = new Color32(171, 50, 50, 255);

    public void OnPointerEnter(PointerEventData eventData)
    {
        buttonText.color = white;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        buttonText.color = red;
    }
}
