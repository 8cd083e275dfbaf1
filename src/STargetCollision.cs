/*
 * Turns white_board green for wait_time seconds when a Shuriken-tagged object hits this target,
 * then sets it back to white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class STargetCollision : MonoBehaviour

{
    public GameObject white_board;
    public Material green;
    public Material white;
    /// <summary>
    /// Set during the green interval so hits within that second are ignored rather than restarting
    /// the timer.
    /// </summary>
    bool wait = false;
    int wait_time = 1;
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Shuriken" && !wait)
        {
            StartCoroutine(color_change_timer());
        }
    }

    public IEnumerator color_change_timer()
    {
        wait = true;
        white_board.GetComponent<MeshRenderer>().material = green;
        yield return new WaitForSeconds(wait_time);
        white_board.GetComponent<MeshRenderer>().material = white;
        wait = false;
    }
}
