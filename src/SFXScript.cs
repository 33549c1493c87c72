/*
 * Holds an AudioSource reference for the Inspector; Start and Update do nothing.
 */
using UnityEngine;

public class SFXScript : MonoBehaviour
{

	public AudioSource girlWalk;     
 
        void Start()
        {

        }
     
        void Update()
        {

        }

}
