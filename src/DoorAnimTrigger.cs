/*
 * When a collider tagged Player enters the trigger, enables the Animator on both doors and plays
 * each door's AudioSource, so each door object needs both components.
 */
using UnityEngine;

public class DoorAnimTrigger : MonoBehaviour
{
    public GameObject DoorLeft;
    public GameObject DoorRight;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            DoorLeft.GetComponent<Animator>().enabled = true;
            DoorRight.GetComponent<Animator>().enabled = true;
            DoorLeft.GetComponent<AudioSource>().Play();
            DoorRight.GetComponent<AudioSource>().Play();
        }
    }
}
