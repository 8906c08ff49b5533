/*
 * Fires one muzzle flash and one missile from the given spawn points whenever its static counter
 * equals 1, then resets it to 0.
 */
using UnityEngine;

public class HeliScript : MonoBehaviour 
{
	
	public GameObject MuzzleFlash;
	public GameObject MuzzleFlashPos;
	
	public GameObject Missile;	
	public GameObject MissilePos;
	private GameObject missile;
	
	/// <summary>
	/// This counter is separate from the one in Heli2Script, and all HeliScript instances share it.
	/// </summary>
	public static float counter =0;


	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		if(counter==1)
		{
			Instantiate(MuzzleFlash, MuzzleFlashPos.transform.position, MuzzleFlashPos.transform.rotation);
			Instantiate(Missile, MissilePos.transform.position, MissilePos.transform.rotation);
			counter=0;
		}

	}
}
