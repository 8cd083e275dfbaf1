/*
 * When a collider tagged Player enters this trigger, hides oldBench and shows newBench; both must
 * be assigned, and any other collider only produces the first log line.
 */
using UnityEngine;
using UnityEngine.Events;

public class BenchTrigger : MonoBehaviour
{
    public UnityEvent triggerAction;
    
    public GameObject oldBench;
    public GameObject newBench;
    
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("BenchTrigger: onTriggerEnter");
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("BenchTrigger: Player Found");
            
            oldBench.SetActive(false);
            newBench.SetActive(true);
        }
        
    }
}
