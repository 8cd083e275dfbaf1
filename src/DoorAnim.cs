using UnityEngine;
using Valve.VR;

/// <summary>
/// Scrubs a door animation with the left-hand buttons while animstatus is set.
/// </summary>
public class DoorAnim : MonoBehaviour
{
    public Animator anim;
    [HideInInspector] public bool animstatus;
    public SteamVR_Action_Boolean doorOpen;
    public SteamVR_Action_Boolean doorClose;
    private float currentFrame;
    public string animName;

    // Start is called before the first frame update
    void Start()
    {
        // Speed zero stops the animator advancing on its own; Update sets the frame directly.
        anim.speed = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(animstatus==true)
        {   
            //if you want to open the door
            if(doorOpen.GetState(SteamVR_Input_Sources.LeftHand) && currentFrame<1)
            {
                // Steps of 0.01 per frame, so a full open takes about 100 frames; the check allows
                // a slight overshoot past 1.
                currentFrame += 0.01f;
            }
            //if you want to close the door
               if(doorClose.GetState(SteamVR_Input_Sources.LeftHand)&& currentFrame>0)
            {
                currentFrame -= 0.01f;
            }
            
        }

        // Runs every frame, pinning the state at the normalised time currentFrame.
        anim.Play(animName,0,currentFrame);
    }
}
