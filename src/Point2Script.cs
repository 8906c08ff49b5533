/*
 * Counterpart trigger zone that enables the entering vehicle's script and resets its static
 * counter to 0 instead of 1.
 */
using UnityEngine;

public class Point2Script : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "heli")
        {
            other.gameObject.GetComponent<HeliScript>().enabled = true;
            HeliScript.counter = 0;
        }
        if (other.gameObject.tag == "heli2")
        {
            other.gameObject.GetComponent<Heli2Script>().enabled = true;
            Heli2Script.counter = 0;
        }
        if (other.gameObject.tag == "plane")
        {
            // Unlike the other trigger zone, the plane's audio is switched off here and Fire is
            // not called.
            other.gameObject.GetComponent<AudioSource>().enabled = false;
            other.gameObject.GetComponent<PlaneScript>().enabled = true;
            PlaneScript.counter = 0;
        }
    }
}
