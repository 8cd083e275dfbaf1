/*
 * Runs the Animation components of six platforms only while a collider tagged Player is inside
 * this trigger: entering enables all six and leaving disables them. Each platform object must
 * carry an Animation component, otherwise GetComponent returns null and the access throws.
 */
using UnityEngine;

public class PlatformAnimTrigger : MonoBehaviour
{
    public GameObject PlatformL1;
    public GameObject PlatformL2;
    public GameObject PlatformL3;
    public GameObject PlatformL4;
    public GameObject PlatformL5;
    public GameObject PlatformL6;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            PlatformL1.GetComponent<Animation>().enabled = true;
            PlatformL2.GetComponent<Animation>().enabled = true;
            PlatformL3.GetComponent<Animation>().enabled = true;
            PlatformL4.GetComponent<Animation>().enabled = true;
            PlatformL5.GetComponent<Animation>().enabled = true;
            PlatformL6.GetComponent<Animation>().enabled = true;
        }
    }

    /// <summary>
    /// Exit checks the same tag as entry, so only the Player's departure switches the animations
    /// off.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlatformL1.GetComponent<Animation>().enabled = false;
            PlatformL2.GetComponent<Animation>().enabled = false;
            PlatformL3.GetComponent<Animation>().enabled = false;
            PlatformL4.GetComponent<Animation>().enabled = false;
            PlatformL5.GetComponent<Animation>().enabled = false;
            PlatformL6.GetComponent<Animation>().enabled = false;
        }
    }
}
