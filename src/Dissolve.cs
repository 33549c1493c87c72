/*
 * Animates a sprite material's _Fade value between 1 and 0; callers start a direction and poll
 * fade until it reaches an end.
 */
using UnityEngine;

public class Dissolve : MonoBehaviour
{

    public float fadeSpeed = 2;
    private Material material;
    public bool isDissolving = false;
    public bool restore = false;
    public float fade = 1;

    // Start is called before the first frame update
    void Start()
    {
        material = GetComponent<SpriteRenderer>().material;
    }

    public void StartDissolve()
    {
        // Each start clears the other flag, so only one direction runs at a time.
        restore = false;
        isDissolving = true;
    }
    public void StartRestore()
    {
        isDissolving = false;
        restore = true;

    }
    // Update is called once per frame
    void Update()
    {
        if (isDissolving)
        {
            fade -= Time.deltaTime * fadeSpeed;
            // Snapping to exactly 0, or to 1 below, lets callers' exact comparisons end; at
            // fadeSpeed 2 a full fade takes 0.5 s.
            if (fade <= 0)
            {
                fade = 0;
                isDissolving = false;
            }

            material.SetFloat("_Fade", fade);
        }

        if (restore)
        {
            fade += Time.deltaTime * fadeSpeed;
            if (fade >= 1)
            {
                fade = 1;
                restore = false;
            }
            material.SetFloat("_Fade", fade);
        }
    }
}
