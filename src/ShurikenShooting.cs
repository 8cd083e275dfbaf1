/*
 * Each right-hand fire press spawns one projectile at pointForInstantiation, facing its way, and
 * applies speed as a single force along that forward axis; the projectile needs a Rigidbody.
 */
using UnityEngine;
using Valve.VR;


public class ShurikenShooting : MonoBehaviour
{
    public GameObject pointForInstantiation;
    public GameObject projectile;
    public int speed = 1000;
    public SteamVR_Action_Boolean fire;

    void Update()
    {
        if (fire.GetStateDown(SteamVR_Input_Sources.RightHand))
        {
            GameObject prefabInstance = Instantiate(projectile, pointForInstantiation.transform.position, pointForInstantiation.transform.rotation);
            prefabInstance.GetComponent<Rigidbody>().AddForce(prefabInstance.transform.forward * speed);
        }
    }
}
