/*
 * Turns the shuriken range on while a collider tagged Player is inside this trigger: entry enables
 * the ShurikenShooting component on objectAttachment and the Animators of the three targets, and
 * exit disables them again.
 */
using UnityEngine;
using UnityEngine.Events;


public class ShurikenTrigger : MonoBehaviour
{
    public UnityEvent triggerAction;
    public GameObject objectAttachment;
    public GameObject ShurikenTarget1;
    public GameObject ShurikenTarget2;
    public GameObject ShurikenTarget3;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("ShurikenTrigger, Player Entered");
            objectAttachment.GetComponent<ShurikenShooting>().enabled = true;
            ShurikenTarget1.GetComponent<Animator>().enabled = true;
            ShurikenTarget2.GetComponent<Animator>().enabled = true;
            ShurikenTarget3.GetComponent<Animator>().enabled = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("ShurikenTrigger, Player Left");
            // Disabling ShurikenShooting stops its Update, so fire presses spawn nothing once the
            // player has left.
            objectAttachment.GetComponent<ShurikenShooting>().enabled = false;
            ShurikenTarget1.GetComponent<Animator>().enabled = false;
            ShurikenTarget2.GetComponent<Animator>().enabled = false;
            ShurikenTarget3.GetComponent<Animator>().enabled = false;
        }
    }
}
