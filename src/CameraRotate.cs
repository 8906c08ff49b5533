/*
 * Spins this object about its Y axis every frame until a timer stops it, after 20 seconds in the
 * MainMenu scene and 10 seconds elsewhere; outside MainMenu the stop also shows Objective and
 * Missionbtn.
 */
using UnityEngine;


	public class CameraRotate: MonoBehaviour {
	
	bool notRepeat;
	public GameObject Objective;
	public GameObject Missionbtn;
	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1;
		notRepeat = false;
		if(Application.loadedLevelName!="MainMenu")
		{
			Invoke("CameraRotateTime",10f);
		}
		else
		{
			Invoke("CameraRotateTime",20f);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(notRepeat==false)
		{
			// The step is per frame and not scaled by time, so at 60 frames per second it turns 36
			// degrees a second.
			transform.eulerAngles += new Vector3(0,0.6f,0);
		}
	}
	
	void CameraRotateTime()
	{
		if(Application.loadedLevelName!="MainMenu")
		{
			notRepeat = true;
			Objective.SetActive(true);
			Missionbtn.SetActive(true);
		}
		
		else
		{
			notRepeat = true;
		}
	}
}
