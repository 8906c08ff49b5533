/*
 * Switches the scene from driving to the cannon stage. Start hides the cannon, joystick, fire
 * button and Enemy1, and any collision shows them while hiding jeep, staring, Race, Break and
 * CannonSphere.
 */
using UnityEngine;

public class JeepController : MonoBehaviour 
{
	public GameObject Cannon;
	public GameObject joystick;
	public GameObject firebtn;
	public GameObject Enemy1;
	
	public GameObject jeep;
	public GameObject staring;
	public GameObject Race;
	public GameObject Break;
	public GameObject CannonSphere;
	
	void Start () 
	{
		Cannon.SetActive(false);
		joystick.SetActive(false);
		firebtn.SetActive(false);
		Enemy1.SetActive(false);
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		Cannon.SetActive(true);
		joystick.SetActive(true);
		firebtn.SetActive(true);
		Enemy1.SetActive(true);
		
		jeep.SetActive(false);
		staring.SetActive(false);
		Race.SetActive(false);
		Break.SetActive(false);
		CannonSphere.SetActive(false);
	}
}
