using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisappearShuriken : MonoBehaviour
{
    float destroyTime = 5f;

    // Start is called before the first frame update
    void Start()
    {
        // Each instance removes itself five seconds after it starts.
        StartCoroutine(WaitThenDie());
    }

    IEnumerator WaitThenDie()
    {
        yield return new WaitForSeconds(destroyTime);
        // Destroys the whole object, not just this component.
        Destroy(gameObject);
    }
}
