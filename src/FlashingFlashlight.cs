/*
 * While the right-hand action is held, keeps fLight active with its sound playing and a coroutine
 * switching the light between blue and red; releasing hides the light, pauses the sound and ends
 * the flicker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Valve.VR;

public class FlashingFlashlight : MonoBehaviour
{

    public SteamVR_Action_Boolean flashlightpress;
    public GameObject fLight;
    public AudioSource audioSource;
    public float flickerSpeed;

    void Awake()
    {
        // Starting hidden means the light shows only between a press and its release.
        fLight.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (flashlightpress.GetStateDown(SteamVR_Input_Sources.RightHand))
        {
            fLight.SetActive(true);
            audioSource.Play();
            StartCoroutine(flickeringLight());

        }

        if (flashlightpress.GetStateUp(SteamVR_Input_Sources.RightHand))
        {
            fLight.SetActive(false);
            // This stops every coroutine on this component, ending the endless flicker loop; the
            // light keeps whichever colour it had last.
            StopAllCoroutines();
            audioSource.Pause();
        }

        

        
        
    }
    /// <summary>
    /// With flickerSpeed 0.5, each colour lasts half a second, so one blue-red cycle takes a
    /// second.
    /// </summary>
    public IEnumerator flickeringLight()
    {
        while (true)
        {
            Light l = fLight.GetComponent<Light>();

            l.color = Color.blue;

            yield return new WaitForSeconds(flickerSpeed);

            l.color = Color.red;

            yield return new WaitForSeconds(flickerSpeed);
        }
    }
}
