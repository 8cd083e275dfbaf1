using UnityEngine;

public class Billboard : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Faces away from the main camera, so the forward axis points along the view direction.
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
    }
}
