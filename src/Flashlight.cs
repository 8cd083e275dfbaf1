/*
 * Shows fLight on the frame the right-hand action is pressed and hides it on the frame it is
 * released, so it is lit only while held.
 */
using UnityEngine;
using Valve.VR;

public class Flashlight : MonoBehaviour
{

    public SteamVR_Action_Boolean flashlightpress;
    public GameObject fLight;

    // Update is called once per frame
    void Update()
    {
        if (flashlightpress.GetStateDown(SteamVR_Input_Sources.RightHand))
        {
            fLight.SetActive(true);
        }

        if (flashlightpress.GetStateUp(SteamVR_Input_Sources.RightHand))
        {
            fLight.SetActive(false);
        }
    }
}
