/*
 * Steers the enemy missile toward the object tagged Player at 15 units per second. On touching the
 * player it spawns an explosion, starts a red PainFade flash for 0.75 seconds, plays the player's
 * sound and takes DamageAmount off the Health bar's fill.
 */
using UnityEngine;

public class EnemyMissileScript : MonoBehaviour 
{
	public GameObject target;
	public GameObject explosion;
	
	public GameObject painFadeObj;
	public float DamageAmount = 0.05f;
	public Color PainColor = new Color(0.75f, 0.0f, 0.0f, 0.5f);
	
	void Start () 
	{
		Time.timeScale =1;
		// A full bar of 1 lasts about 20 hits at 0.05, but only 13 hits at 0.08 in these three
		// levels.
		if(Application.loadedLevelName =="Level_8" || Application.loadedLevelName =="Level_9" || Application.loadedLevelName =="Level_10")
		{
			DamageAmount=0.08f;
		}
		
		target = GameObject.FindWithTag("Player");
		
	}
	void Update()
	{
		transform.LookAt(target.transform);
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Time.deltaTime*15f);
	}
	void OnTriggerEnter(Collider other)
	{

		if(other.tag=="Player")
		{
			Instantiate(explosion, target.transform.position, target.transform.rotation);
			// Destroy takes effect at the end of the frame, so the lines below still run.
			Destroy(gameObject);

			GameObject painFade = Instantiate(painFadeObj) as GameObject;
			painFade.GetComponent<PainFade>().FadeIn(PainColor, 0.75f);

			other.gameObject.GetComponent<AudioSource>().Play();
			// Health.Update reads this fill and fails the level once it drops to 0 or below.
			other.gameObject.GetComponent<Health>().health.fillAmount-=DamageAmount;
		}
	}
}
