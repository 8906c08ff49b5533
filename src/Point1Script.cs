/*
 * Trigger zone that, on contact with a tagged vehicle, enables that vehicle's movement script and
 * sets the script type's static counter to 1; a plane also gets its audio enabled and Fire called.
 */
using UnityEngine;

public class Point1Script : MonoBehaviour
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
            // Static field, so every helicopter shares this value.
            HeliScript.counter = 1;
        }

        if (other.gameObject.tag == "heli2")
        {
            other.gameObject.GetComponent<Heli2Script>().enabled = true;
            Heli2Script.counter = 1;
        }

        if (other.gameObject.tag == "plane")
        {
            other.gameObject.GetComponent<AudioSource>().enabled = true;
            other.gameObject.GetComponent<PlaneScript>().enabled = true;
            PlaneScript.counter = 1;
            other.gameObject.GetComponent<PlaneScript>().Fire();
        }
    }

}
