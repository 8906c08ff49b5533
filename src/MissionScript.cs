/*
 * Plays the button sound, then after one second of scaled time loads the next scene by build
 * index.
 */
using UnityEngine;
using System.Collections;

public class MissionScript : MonoBehaviour 
{

	public void MissionBtnPressed()
	{
		this.audio.Play();
		StartCoroutine("LevelStart");
	}
	IEnumerator LevelStart()
	{
		
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
