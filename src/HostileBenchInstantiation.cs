/*
 * Swaps oldBench for a newBench copy at its pose; once destroyed, oldBench compares equal to null
 * and later frames skip.
 */
using UnityEngine;

public class HostileBenchInstantiation : MonoBehaviour
{
    public GameObject oldBench;
    public GameObject newBench;

    public void Update()
    {
        if (oldBench == null)
            return;
        Instantiate(newBench, oldBench.transform.position, oldBench.transform.rotation);
        Destroy(oldBench);
    }

}
