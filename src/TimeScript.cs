/*
 * Counts down a minutes:seconds timer each frame and writes it to a UI text; on reaching 0:00 it
 * shows the fail panel once, pauses the game and removes the vehicles and missiles.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour
{


    public Text TimeSet;

    public float Minutes;
    public float Seconds = 10;

    public GameObject LevelFail;

    private bool notRepeat = false;

    public GameObject Staring;

    // Use this for initialization
    void Start()
    {
        // Timescale persists across scene loads, so it is reset here after a previous expiry froze
        // it.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {


        if (Seconds <= 0)
        {
            // Wraps to the next minute, e.g. 1:00 becomes 0:59.
            Seconds = 59;
            if (Minutes >= 1)
            {
                Minutes -= 1;
            }
            else
            {
                Minutes = 0;
                Seconds = 0;

                TimeSet.text = Minutes.ToString("f0") + ":0" + Seconds.ToString("f0");

                // This branch runs every frame after expiry since Seconds stays 0, so the flag
                // keeps the panel and ad from repeating.
                if(!notRepeat)
                {
                    LevelFail.SetActive(true);
                    AdsManager.Instance.ShowHeyzapp();
                    notRepeat = true;
                    Time.timeScale = 0;
                    if(Application.loadedLevelName == "Level_2" || Application.loadedLevelName == "Level_3")
                    {
                        Staring.SetActive(false);
                    }
                }

                Destroy(GameObject.FindGameObjectWithTag("heli"));
                Destroy(GameObject.FindGameObjectWithTag("plane"));
                Destroy(GameObject.Find("EnemyMissile(Clone)"));
                Destroy(GameObject.Find("PlayerMissile(Clone)"));
                
            }
        }
        else
        {
            Seconds -= Time.deltaTime;
        }

        // Pads single digits, e.g. 8.6 seconds shows as 0:09.
        if (Mathf.Round(Seconds) <= 9)
        {
            TimeSet.text = Minutes.ToString("f0") + ":0" + Seconds.ToString("f0");
        }
        else
        {
            TimeSet.text = Minutes.ToString("f0") + ":" + Seconds.ToString("f0");
        }

    }
}
