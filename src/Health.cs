/*
 * Treats a UI Image's fill amount as the player's health. At zero it shows LevelFail and calls the
 * ad manager once, then keeps removing enemies and missiles, hides Staring in six listed levels
 * and freezes scaled time.
 */
using UnityEngine;
using UnityEngine.UI;
public class Health : MonoBehaviour 
{
	public Image health;
	public GameObject LevelFail;
	public GameObject Staring;
	
	bool adshow;
	
	void Start () 
	{
		health.fillAmount = 1;
	}
		
	void Update () 
	{
		if(health.fillAmount <=0)
		{	
			// adshow makes the panel and ad call happen only once, though this block runs every
			// frame after death.
			if(adshow ==false)
			{
			LevelFail.SetActive(true);
			AdsManager.Instance.ShowHeyzapp();
			adshow = true;
			}
			
			// Update still runs at timeScale 0, and each Find call returns a single object, so one
			// more match is removed each frame.
			Destroy(GameObject.FindGameObjectWithTag("heli"));
			Destroy(GameObject.FindGameObjectWithTag("plane"));
			Destroy(GameObject.Find("EnemyMissile(Clone)"));
			Destroy(GameObject.Find("PlayerMissile(Clone)"));
			
			if(Application.loadedLevelName=="Level_2" || Application.loadedLevelName=="Level_3" || Application.loadedLevelName=="Level_5" || Application.loadedLevelName=="Level_6" || Application.loadedLevelName =="Level_8" || Application.loadedLevelName =="Level_9")
			{
				Staring.SetActive(false);
			}
			
			Time.timeScale = 0;
		}
	}
}
