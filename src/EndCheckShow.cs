/*
 * At start, activates exactly one of three end objects, chosen by two PlayerPrefs flags.
 */
using UnityEngine;

public class EndCheckShow : MonoBehaviour {

    public GameObject end1;
    public GameObject end2;
    public GameObject end3;
	// Use this for initialization
	void Start () {
        // end3 wins whenever the first flag is 6, whatever the second holds; end1 shows only when
        // neither is 6.
        if (PlayerPrefs.GetInt("EndBestBnedbestst") == 6)
        {
            end3.SetActive(true);
        }else if(PlayerPrefs.GetInt("EndBestBnedbestst2") == 6)
        {
            end2.SetActive(true);
        }
        else
        {
            end1.SetActive(true);
        }
    }
	
}
