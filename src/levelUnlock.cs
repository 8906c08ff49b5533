/*
 * Hides the lock overlay of each level button whose PlayerPrefs unlock flag is set, once when the
 * scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelUnlock : MonoBehaviour {


    public GameObject Lock1;
    public GameObject Lock2;
    public GameObject Lock3;
    public GameObject Lock4;
    public GameObject Lock5;
    public GameObject Lock6;
    public GameObject Lock7;
    public GameObject Lock8;
    public GameObject Lock9;

 
    // Use this for initialization
	void Start () {
        // GetInt returns 0 for a missing key, so every lock stays visible until its key is saved.
        if (PlayerPrefs.GetInt("Lock1") == 1)
        {
            Lock1.SetActive(false);
        }
        // Each key must hold its own number rather than 1, e.g. Lock2 must equal 2 and Lock9 must
        // equal 9; any other value leaves the lock shown.
        if (PlayerPrefs.GetInt("Lock2") == 2)
        {
            Lock2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock3") == 3)
        {
            Lock3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock4") == 4)
        {
            Lock4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock5") == 5)
        {
            Lock5.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock6") == 6)
        {
            Lock6.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock7") == 7)
        {
            Lock7.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock8") == 8)
        {
            Lock8.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock9") == 9)
        {
            Lock9.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
