/*
 * Spins the first ten fruits about the vertical axis, even indices one way and odd indices the
 * other, so fruits needs at least ten entries.
 */
using UnityEngine;

public class fruits_tester : MonoBehaviour
{
    public GameObject[] fruits;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotate takes degrees, so deltaTime as the angle gives one degree per second; at 60 fps
        // each frame turns about 0.017 degrees.
        fruits[0].transform.Rotate(Vector3.up, Time.deltaTime);
        fruits[1].transform.Rotate(Vector3.up, -Time.deltaTime);
        fruits[2].transform.Rotate(Vector3.up, Time.deltaTime);
        fruits[3].transform.Rotate(Vector3.up, -Time.deltaTime);
        fruits[4].transform.Rotate(Vector3.up, Time.deltaTime);
        fruits[5].transform.Rotate(Vector3.up, -Time.deltaTime);
        fruits[6].transform.Rotate(Vector3.up, Time.deltaTime);
        fruits[7].transform.Rotate(Vector3.up, -Time.deltaTime);
        fruits[8].transform.Rotate(Vector3.up, Time.deltaTime);
        fruits[9].transform.Rotate(Vector3.up, -Time.deltaTime);
    }
}
