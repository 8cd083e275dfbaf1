using UnityEngine;

public class MoveWithPlatform : MonoBehaviour
{
    public GameObject Platform;
    public GameObject Player;

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("MoveWithPlatform, Triggered Entered");
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("MoveWithPlatform, Player Entered");
            // Parenting carries the player with the platform's movement.
            other.transform.SetParent(Platform.transform);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.transform.SetParent(null);//reset the player to not be a child of the platform
            // Keeps the player object across scene loads after it leaves the platform.
            DontDestroyOnLoad(other);//dont destroy player
        }
    }

   
}
