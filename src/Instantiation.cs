/*
 * Each left-hand fire press spawns one projectile at pointForInstantiation and pushes it forward
 * with speed as a single force, so the prefab needs a Rigidbody.
 */
using UnityEngine;
using Valve.VR;

public class Instantiation : MonoBehaviour
{
    public GameObject pointForInstantiation;
    public GameObject projectile;
    public int speed = 1000;
    public SteamVR_Action_Boolean fire;

    void Update()
    {
        if(fire.GetStateDown(SteamVR_Input_Sources.LeftHand))
        {
            GameObject prefabInstance = Instantiate(projectile, pointForInstantiation.transform.position, pointForInstantiation.transform.rotation);
            prefabInstance.GetComponent<Rigidbody>().AddForce(prefabInstance.transform.forward * speed);
        }
    }
}
