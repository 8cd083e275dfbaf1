using UnityEngine;
using Valve.VR.InteractionSystem;

public class CancelTeleport : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Runs every frame to keep the teleport hint suppressed.
        Teleport.instance.CancelTeleportHint();
    }
}
