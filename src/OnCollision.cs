/*
 * Invokes collisionAction for every collision this object enters, whatever the other object is.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnCollision : MonoBehaviour
{
    public UnityEvent collisionAction;

    void OnCollisionEnter(Collision collision)
    {
        collisionAction.Invoke();
    }
}
