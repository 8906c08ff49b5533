/*
 * Handles the pause menu. Pause hides Staring in six listed levels, pauses all audio, shows
 * PausePanel, calls the ad manager and sets timeScale to 0. Resume undoes this but brings Staring
 * back only while Cannon is inactive. Home and Reload lift the audio pause if the panel is open,
 * and Next loads build index 2 and stores a Lock key based on the current scene.
 */
using UnityEngine;

public class PanelShow : MonoBehaviour 
{
	public GameObject PausePanel;
	public GameObject Staring;
	public GameObject Cannon;
	

	void Start () 
	{
		
	}

	void Update () 
	{
	
	}
	
	public void PauseBtnPressed()
	{
		if(Application.loadedLevelName=="Level_2" || Application.loadedLevelName=="Level_3" || Application.loadedLevelName=="Level_5" || Application.loadedLevelName=="Level_6" || Application.loadedLevelName =="Level_8" || Application.loadedLevelName =="Level_9")
		{
			Staring.SetActive(false);
		}
		
		AudioListener.pause = true;
	
		PausePanel.SetActive(true);
		AdsManager.Instance.ShowUnityaddAndHeyzapp();
		Time.timeScale = 0;
		
	}
	
	public void ResumeBtnPressed()
	{
		if(Application.loadedLevelName=="Level_2" || Application.loadedLevelName=="Level_3" || Application.loadedLevelName=="Level_5" || Application.loadedLevelName=="Level_6" || Application.loadedLevelName =="Level_8" || Application.loadedLevelName =="Level_9")
		{
			// Once JeepController has switched to the cannon stage Cannon is active, so Staring
			// stays hidden.
			if(Cannon.activeSelf == false)
			{
				Staring.SetActive(true);
			}
		}
		
		AudioListener.pause = false;
		
		PausePanel.SetActive(false);
		Time.timeScale = 1;
	}
	
	public void HomeBtnPressed()
	{
		// Leaving the pause panel lifts its audio pause, as Resume does.
		if(PausePanel.activeSelf)
		{
			AudioListener.pause = false;
		}
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	
	public void ReloadBtnPressed()
	{
		if(PausePanel.activeSelf)
		{
			AudioListener.pause = false;
		}
		// timeScale is not reset here, so a reload from the paused panel relies on the new scene
		// setting it back to 1.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void NextBtnPressed()
	{
		Application.LoadLevel(2);
		
		// Even build indices 4 to 20 map to Lock1 to Lock9, each storing its own number, so index
		// 10 writes Lock4 = 4.
		if(Application.loadedLevel == 4)
		{
			PlayerPrefs.SetInt("Lock1",1);
		}
		if(Application.loadedLevel == 6)
		{
			PlayerPrefs.SetInt("Lock2",2);
		}
		if(Application.loadedLevel == 8)
		{
			PlayerPrefs.SetInt("Lock3",3);
		}
		if(Application.loadedLevel == 10)
		{
			PlayerPrefs.SetInt("Lock4",4);
		}
		if(Application.loadedLevel == 12)
		{
			PlayerPrefs.SetInt("Lock5",5);
		}
		if(Application.loadedLevel == 14)
		{
			PlayerPrefs.SetInt("Lock6",6);
		}
		if(Application.loadedLevel == 16)
		{
			PlayerPrefs.SetInt("Lock7",7);
		}
		if(Application.loadedLevel == 18)
		{
			PlayerPrefs.SetInt("Lock8",8);
		}
		if(Application.loadedLevel == 20)
		{
			PlayerPrefs.SetInt("Lock9",9);
		}
	}

}
