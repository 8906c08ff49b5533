/*
 * Removes the player's missile 3 seconds after it spawns, or on its first trigger or collision. A
 * trigger with a heli, plane or heli2 tag spawns Explosion2, destroys the target and adds one to
 * PlayerController.count. Hitting an Obstacle or a drum spawns an effect and plays that object's
 * sound, and a drum is removed 2 seconds later.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour 
{
	public GameObject Explosion;
	public GameObject Explosion2;
	public GameObject Explosion3;
	public float DestroyTime = 1f;


	void Start ()
	{
		Destroy(gameObject, 3);

	}
	void Update () 
	{

	}

	void OnTriggerEnter(Collider other)
	{
		// Destroy is deferred to the end of the frame, so the hit handling below still runs.
		Destroy(gameObject);
		
		if(other.tag =="heli" || other.tag =="plane" || other.tag =="heli2")
		{
			Instantiate(Explosion2, transform.position, transform.rotation );
			PlayerController.count++;
			Destroy(other.gameObject);
		}
	}

	void OnCollisionEnter(Collision other)
	{
		Destroy(gameObject);
		
		if(other.gameObject.tag == "Obstacle")
		{
			Instantiate(Explosion, transform.position, transform.rotation );
			other.gameObject.GetComponent<AudioSource>().Play();
			// Volume set after Play still applies to the sound that is already playing.
			other.gameObject.GetComponent<AudioSource>().volume = 0.5F;
			
		}
			if(other.gameObject.tag == "drum")
		{
			Instantiate(Explosion3, other.gameObject.transform.position, other.gameObject.transform.rotation );
			other.gameObject.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject,2);
			
		}
		
	}
}
