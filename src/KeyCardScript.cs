using UnityEngine;

/// <summary>
/// The keycard the sleeping scientist throws; the girl takes it by running into it.
/// </summary>
public class KeyCardScript : MonoBehaviour
{
    public GameManager gameManager;

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Matches on the exact GameObject name "Human", as EMPDevice does.
        if (collision.gameObject.name == "Human")
        {
            gameManager.hasKeyCard = true;
            gameObject.SetActive(false);
        }
    }
}
