/*
 * Runs the main menu. Start matches the sound on and off buttons to the global
 * AudioListener.pause, the two sound buttons flip that pause, and Play plays a click and loads
 * build index 2. Four buttons open store pages, and Escape shows the quit panel and calls the ad
 * manager, with Yes quitting and No closing the panel.
 */
using UnityEngine;

public class MainMenu_Script : MonoBehaviour 
{	
	public GameObject quitPanel;
	bool adShow;
	public GameObject soundOnBtn;
	public GameObject soundOffBtn;
	void Start()
	{
		// Scaled time is reset because a game scene may have left it at 0.
		Time.timeScale = 1;
		if(AudioListener.pause)
		{
			soundOffBtn.SetActive(true);
			soundOnBtn.SetActive(false);
		}
		
		// The two checks cover both pause states, so exactly one sound button ends up active.
		if(!AudioListener.pause)
		{
			soundOnBtn.SetActive(true);
			soundOffBtn.SetActive(false);
		}
		      
		adShow = false;
	}

	
	public void onYesButton()
	{
		// Application.Quit does nothing in the editor and only closes a built player.
		Application.Quit();
	}
	
	public void onNoButton()
	{
		quitPanel.SetActive(false);
	}
	
	public void onPlayButton()
	{
		this.audio.Play();
		Application.LoadLevel(2);
	}
	
	public void onRateUsButton()
	{
			this.audio.Play();
		// OpenURL hands the address to the system, which opens the browser or store app.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.anti.aircraft.attack.jet.fighter");
	}

	public void onMoreGames()
	{
		this.audio.Play();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en");
	}
	
	public void onGame1Btn()
	{
		this.audio.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.commando.sniper.killer.shooter");
	}
	
	public void onGame2Btn()
	{
		this.audio.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.helicopter.gunship.strike.war");
	}
	
	public void onSoundOnButton()
	{
		// The button shown while sound is on pauses all audio and then swaps to the off button;
		// onSoundOffButton does the reverse.
		AudioListener.pause = true;
		soundOnBtn.SetActive(false);
		soundOffBtn.SetActive(true);
	}
	
	public void onSoundOffButton()
	{
		AudioListener.pause = false;
		soundOnBtn.SetActive(true);
		soundOffBtn.SetActive(false);
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			adShow = false;
			if(adShow==false)
			{
			quitPanel.SetActive(true);
			AdsManager.Instance.ShowStartApp();
			adShow = true;
			}
			
		}
	}
} 
