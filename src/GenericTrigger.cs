/*
 * Invokes triggerAction whenever a collider tagged Player enters this trigger; other colliders are
 * ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class GenericTrigger : MonoBehaviour
{
    public UnityEvent triggerAction;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            triggerAction.Invoke();
            Debug.Log("Trigger");
        }
    }
}
