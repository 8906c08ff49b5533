/*
 * Fire spawns a muzzle flash and a missile at the set points only when the shared static counter
 * equals 1, then resets it, so it fires once each time counter becomes 1.
 */
using UnityEngine;

public class PlaneScript : MonoBehaviour 
{
	public GameObject MuzzleFlash;
	public GameObject MuzzleFlashPos;
	
	public GameObject Missile;
	public GameObject MissilePos;
	private GameObject missile;
	
	public static float counter =0;


	void Start () 
	{
	}
	
	public void Fire()
	{
		if(counter==1)
		{
			Instantiate(MuzzleFlash, MuzzleFlashPos.transform.position, MuzzleFlashPos.transform.rotation);
			Instantiate(Missile, MissilePos.transform.position, MissilePos.transform.rotation);
			counter=0;
		}
	}

	void Update () 
	{

	}
}
