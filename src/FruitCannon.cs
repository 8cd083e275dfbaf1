/*
 * While enabled, fires a random fruit prefab from pointForInstantiation once per second, pushing
 * it along the spawn point's forward direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FruitCannon : MonoBehaviour
{
    int speed = 200;
    int firerate = 1;
    public GameObject pointForInstantiation;
    public GameObject[] fruit_arr;
    bool wait;


    // Update is called once per frame
    void Update()
    {

        if(!wait)
        {
            // Integer Random.Range excludes its upper bound, giving 0 to 6, so fruit_arr needs at
            // least seven entries.
            int random_fruit_select = Random.Range(0, 7);
            GameObject prefabInstance = Instantiate(fruit_arr[random_fruit_select], pointForInstantiation.transform.position, pointForInstantiation.transform.rotation);
            prefabInstance.GetComponent<Rigidbody>().AddForce(prefabInstance.transform.forward * speed);
            StartCoroutine(rateoffire());
        }
    }
    
    public IEnumerator rateoffire()
    {
        // Blocks Update from firing again until firerate seconds have passed.
        wait = true;
        yield return new WaitForSeconds(firerate);
        wait = false;
    }
}
