using UnityEngine;

public class EMPDevice : MonoBehaviour
{
    public GameManager gameManager;
    public AudioSource pickSound;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Matches on the exact GameObject name "Human".
        if (collision.gameObject.name == "Human")
        {
            EquipEMP();
            DisplayHint.instance.Display(Hint.E);
            pickSound.Play();
        }
    }

    public void EquipEMP()
    {
        gameManager.hasEMP = true;
        // Disables the parent, so the device and everything grouped with it vanish together.
        transform.parent.gameObject.SetActive(false);
    }
}
