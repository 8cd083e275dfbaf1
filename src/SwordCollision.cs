/*
 * When a Fruit-tagged object hits the sword, invokes collisionAction first and then destroys that
 * fruit; other collisions do nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwordCollision : MonoBehaviour
{
    public UnityEvent collisionAction;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Fruit")
        {
            Debug.Log("Sword Collision");
            collisionAction.Invoke();
            Destroy(collision.gameObject);
        }
    }
}
