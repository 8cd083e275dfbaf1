// Stand-in for the SteamVR plugin: not the real thing. The host sets each controller button's
// state with SetState; the scripts read it as from a device.
using System.Collections.Generic;
using UnityEngine;

namespace Valve.VR;

public enum SteamVR_Input_Sources { Any, LeftHand, RightHand }

public class SteamVR_Action_Boolean
{
    // Per source: whether it is held, and the first frame that sees the change.
    readonly Dictionary<SteamVR_Input_Sources, (bool held, int frame)> states = new();

    public void SetState(SteamVR_Input_Sources source, bool held)
    {
        if (GetState(source) != held)
            states[source] = (held, Time.frame + 1);
    }

    public bool GetState(SteamVR_Input_Sources source) => states.GetValueOrDefault(source).held;

    public bool GetStateDown(SteamVR_Input_Sources source) => states.GetValueOrDefault(source) == (true, Time.frame);

    public bool GetStateUp(SteamVR_Input_Sources source) => states.GetValueOrDefault(source) == (false, Time.frame);
}
