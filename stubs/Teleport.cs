// Stand-in for the SteamVR plugin's Teleport: shows its hint from Start until cancelled.
using UnityEngine;

namespace Valve.VR.InteractionSystem;

public class Teleport : MonoBehaviour
{
    public static Teleport instance { get; private set; }
    public bool hintShowing { get; private set; }

    void Awake() => instance = this;

    void Start() => hintShowing = true;

    public void CancelTeleportHint() => hintShowing = false;
}
