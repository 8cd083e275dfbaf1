/*
 * While a collider tagged Player is inside the trigger, the sword is shown and the FruitCannon
 * fires; exit hides the sword and stops the cannon.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwordTrigger : MonoBehaviour
{
    public UnityEvent triggerAction;
    public GameObject sword;
    public GameObject fruitCannon;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            sword.SetActive(true);
            fruitCannon.GetComponent<FruitCannon>().enabled = true;
            // The sword is activated first because an AudioSource on an inactive object will not
            // play.
            sword.GetComponent<AudioSource>().Play();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            sword.SetActive(false);
            fruitCannon.GetComponent<FruitCannon>().enabled = false;
        }
    }
}
