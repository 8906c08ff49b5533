/*
 * Runs one combat level. Start resets the shared kill counter and time scale, then spawns enemy
 * planes at once and again after five seconds, and helicopters after seventeen seconds with a
 * five-second follow-up; the counts depend on the scene name. Update watches the static count, and
 * once it equals targetEnemies it schedules the completion screen and then an ad that pauses time.
 * FireBtn spawns a muzzle flash and a missile, which Update then flies forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public GameObject A_Plane1;   //Enemy Plane
    public GameObject A_Plane2;   //Enemy Plane
    public GameObject A_plane1Pos; //Enemy Plane positions

    public GameObject Heli1;     //Enemy Heli
    public GameObject Heli2;     //Enemy Heli
    public GameObject Heli1Pos; //Enemy Heli positions

    public GameObject MuzzleFlash; 
    public GameObject MuzzleFlashPos; 

   public GameObject Missile;    //Missile Fires Clone
   public GameObject MissilePos; //Missile Fire  positions

    /// <summary>
    /// Update moves only this latest reference, and each FireBtn call overwrites it, so earlier
    /// missiles are no longer moved here.
    /// </summary>
    private GameObject missile;   //Last fired missile

    public GameObject LevelComplete; //Level Complete UI

    public int targetEnemies = 2;   
    /// <summary>
    /// It is static, so every instance shares it and its value carries across scene loads; Start
    /// sets it back to zero, and nothing in this class increments it.
    /// </summary>
    public static int count = 0;  

    public GameObject Staring;

    private bool notRepeat;

    public Image HBar;
    
    /// <summary>
    /// The first FireBtn call sets this and nothing clears it, so from then on Update moves the
    /// current missile every frame.
    /// </summary>
    private bool fireBtn;

    

    public GameObject panelManage;

	// Use this for initialization
	void Start () {

        // WinAdShow leaves timeScale at zero when a level ends, so normal time is restored here.
        Time.timeScale = 1;
        count = 0;
		HBar.fillAmount = 1;

        // Helicopters arrive 17 seconds in, and HeliCreation may schedule another wave five
        // seconds after that.
        Invoke("HeliCreation", 17);

        // Plane totals from Start and ScndPlane together: Level_1 has one, Level_2 to Level_5 two,
        // Level_6 to Level_9 three, and Level_10 four.
        if (Application.loadedLevelName == "Level_1")
        {

            Instantiate( A_Plane1, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);

        }

        if (Application.loadedLevelName == "Level_2" || Application.loadedLevelName == "Level_3")
        {

            Instantiate(A_Plane1, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);

            StartCoroutine("ScndPlane");
        }

        if (Application.loadedLevelName == "Level_4" || Application.loadedLevelName == "Level_5")
        {

            Instantiate(A_Plane1, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);

            StartCoroutine("ScndPlane");
        }

        if (Application.loadedLevelName == "Level_6" || Application.loadedLevelName == "Level_7")
        {

            Instantiate(A_Plane1, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);
            Instantiate(A_Plane2, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);

            StartCoroutine("ScndPlane");
        }

        if (Application.loadedLevelName == "Level_8" || Application.loadedLevelName == "Level_9")
        {

            Instantiate(A_Plane1, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);
            Instantiate(A_Plane2, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);

            StartCoroutine("ScndPlane");
        }

        if (Application.loadedLevelName == "Level_10")
        {

            Instantiate(A_Plane1, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);
            Instantiate(A_Plane2, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);

            StartCoroutine("ScndPlane");
        }

    }
    /// <summary>
    /// This keeps the win branch in Update from scheduling the two Invokes again on every frame
    /// while count stays at the target.
    /// </summary>
    bool adshow;
    void WinAdShow()
    {
        AdsManager.Instance.ShowUnityaddAndAdmob();
        // With scaled time frozen, Time.deltaTime is zero, so missile movement in Update stops,
        // and WaitForSeconds waits until Start resets the scale.
        Time.timeScale = 0;
    }

    void Update()
    {

        // The test is exact equality, so the branch runs only when count lands on targetEnemies,
        // which is 2 by default.
        if (count == targetEnemies && !adshow)
        {

            
            
            Invoke("GameComplete", 2);

            // It runs a quarter second after GameComplete, so the level-complete panel is already
            // active when time freezes.
            Invoke("WinAdShow", 2.25f);
            adshow = true;
        }


        if(fireBtn && missile)
        {

            // The missile moves along its own forward axis at 150 units per second, whatever the
            // frame rate.
            missile.transform.Translate(Vector3.forward * Time.deltaTime * 150);

        }

        

    }

    public void GameComplete()
    {


        // GameObject.Find returns a single match, so each call removes at most one active missile
        // with that clone name.
        Destroy(GameObject.Find("PlayerMissile(Clone)"));
        Destroy(GameObject.Find("EnemyMissile(Clone)"));

            LevelComplete.SetActive(true);

		// Level_1, Level_4, Level_7 and Level_10 are not listed, so their Staring object keeps its
		// current state.
		if(Application.loadedLevelName == "Level_2" || Application.loadedLevelName == "Level_3" || Application.loadedLevelName == "Level_5" || Application.loadedLevelName == "Level_6" || Application.loadedLevelName == "Level_8" || Application.loadedLevelName == "Level_9")
		{
			Staring.SetActive(false);
		}

        

        
    }

    void HeliCreation()
    {

        // Helicopter totals with SecondHeli: Level_1 to Level_3 have one, Level_4 to Level_7 two,
        // Level_8 and Level_9 three, and Level_10 four.
        if (Application.loadedLevelName == "Level_1")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

        }

        if (Application.loadedLevelName == "Level_2" || Application.loadedLevelName == "Level_3")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

            Invoke("SecondHeli", 5);
            
        }

        if (Application.loadedLevelName == "Level_4" || Application.loadedLevelName == "Level_5")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);
            Instantiate(Heli2, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

            Invoke("SecondHeli", 5);
        }

        if (Application.loadedLevelName == "Level_6" || Application.loadedLevelName == "Level_7")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);
            Instantiate(Heli2, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

            Invoke("SecondHeli", 5);
        }

        if (Application.loadedLevelName == "Level_8" || Application.loadedLevelName == "Level_9")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);
            Instantiate(Heli2, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

            Invoke("SecondHeli", 5);
        }


        if (Application.loadedLevelName == "Level_10")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);
            Instantiate(Heli2, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

            Invoke("SecondHeli", 5);
        }

    }

    /// <summary>
    /// It runs five seconds after HeliCreation and spawns helicopters only for Level_8 to Level_10.
    /// </summary>
    void SecondHeli()
    {

        if (Application.loadedLevelName == "Level_8" || Application.loadedLevelName == "Level_9")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

        }

        if (Application.loadedLevelName == "Level_10")
        {

            Instantiate(Heli1, Heli1Pos.transform.position, Heli1Pos.transform.rotation);
            Instantiate(Heli2, Heli1Pos.transform.position, Heli1Pos.transform.rotation);

        }

    }


    IEnumerator ScndPlane()
    {   
      

        // This wait uses scaled time, so a pause at timeScale zero also delays the spawn.
        yield return new WaitForSeconds(5);

        Instantiate(A_Plane1, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);

        if (Application.loadedLevelName == "Level_10")
        {

            Instantiate(A_Plane2, A_plane1Pos.transform.position, A_plane1Pos.transform.rotation);
        }
    }

    public void FireBtn()
    {
         // The AudioSource on panelManage plays on every shot.
         panelManage.GetComponent<AudioSource>().Play();

         fireBtn = true;


         Instantiate(MuzzleFlash, MuzzleFlashPos.transform.position, MuzzleFlashPos.transform.rotation);
        // The new missile is kept so Update can move it; the muzzle flash is not stored.
        missile = (GameObject)Instantiate(Missile , MissilePos.transform.position, MissilePos.transform.rotation);
        
    }


}
