/*
 * Handles the ten level buttons. Each plays the attached audio, shows LoadingPanel, calls
 * AdsManager.Instance.ShowInterstitial and loads a scene by build index, with level N going to
 * index 2N+1, so level 1 loads index 3 and level 10 loads index 21. showLoadingLevels shows the
 * device's activity spinner for nine seconds.
 */
using UnityEngine;
using System.Collections;

public class Level_Selection : MonoBehaviour {

    
	public int count;
    
    [SerializeField]
    private GameObject LoadingPanel;
    // Use this for initialization
	 void Start () 
	 {
	 
	     // The panel stays hidden until a level button turns it on.
	     LoadingPanel.SetActive(false);
	 }
    
     public void onLevel_1Button()
    {
      	// audio is the legacy shortcut for this object's AudioSource, so the button object needs
      	// one.
      	this.audio.Play();
       // The panel is turned on before the ad call and the scene load, so it is the last UI state
       // shown in this scene.
       LoadingPanel.SetActive(true);
       AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(3);
        
    }
    
    public void onLevel_2Button()
    {
      	this.audio.Play();
       LoadingPanel.SetActive(true);
       AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(5);
    }
    
    public void onLevel_3Button()
    {
      	this.audio.Play();
      	LoadingPanel.SetActive(true);
      	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(7);
    }

    public void onLevel_4Button()
    {
      	this.audio.Play();
      	LoadingPanel.SetActive(true);
      	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(9);
    }

    public void onLevel_5Button()
    {
        	this.audio.Play();
        	LoadingPanel.SetActive(true);
        	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(11);
    }
    
    public void onLevel_6Button()
    {
       	this.audio.Play();
       	LoadingPanel.SetActive(true);
       	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(13);
    }
    
    public void onLevel_7Button()
    {
      	this.audio.Play();
      	LoadingPanel.SetActive(true);
      	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(15);
    }
    
    public void onLevel_8Button()
    {
      	this.audio.Play();
      	LoadingPanel.SetActive(true);
      	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(17);
    }
    
     public void onLevel_9Button()
    {
      	this.audio.Play();
      	LoadingPanel.SetActive(true);
      	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(19);
    }
    
    public void onLevel_10Button()
    {
      	this.audio.Play();
      	LoadingPanel.SetActive(true);
      	 AdsManager.Instance.ShowInterstitial();
       Application.LoadLevel(21);
    }
     public IEnumerator showLoadingLevels()
     {
     
        // The style is set before StartActivityIndicator so the large spinner is the one shown.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		// WaitForSeconds counts scaled time, so the spinner would stay up while timeScale is 0.
		yield return new WaitForSeconds(9f);
		
		Handheld.StopActivityIndicator();
     }
    
	
}
