/*
 * Runs a combining panel. Clicking an item under right moves it to left and records it as chosen,
 * and clicking it again moves it back. Combine compares the chosen names against five fixed
 * recipes: a match hands off to HeCheng, which reveals the result item and stores flags, while a
 * miss starts a cooldown. The cooldown is saved as an absolute time on disable and read back on
 * enable. Meanwhile Update swaps the combine button for the remainTime countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class XianSuoBenFun : MonoBehaviour {

	public Transform  left;
	public Transform  right;
	public List<Transform> rightChoosing;
	public Button combine;
    public Text remainTime;
    /// <summary>
    /// Seconds left before combining is allowed again; Update counts it down and OnEnable restores
    /// it.
    /// </summary>
    double wrongTime;
	// Use this for initialization
	void Start () {
		rightChoosing = new List<Transform> ();
		StartCoroutine (SetButtons ());
	}

    private void OnEnable()
    {
        if (PlayerPrefs.GetString("XSWrongTime", string.Empty) != string.Empty)
        {
            // A stored end time 30s in the future yields 30; a past one gives a negative value
            // that is clamped to 0.
            wrongTime = (System.Convert.ToDateTime(PlayerPrefs.GetString("XSWrongTime")) - System.DateTime.Now).TotalSeconds;
            wrongTime = wrongTime < 0 ? 0 : wrongTime;
        }
    }
    // Update is called once per frame
    void Update () {
        if (wrongTime > 0)
        {
            wrongTime -= Time.deltaTime;
            // Shown as whole seconds, so 4.7 displays as 4.
            remainTime.text = ((int)wrongTime).ToString();
            if (!remainTime.gameObject.activeInHierarchy)
            {
                remainTime.gameObject.SetActive(true);
            }
            if (combine.gameObject.activeInHierarchy)
            {
                combine.gameObject.SetActive(false);
            }
        }else
        {
            if (remainTime.gameObject.activeInHierarchy)
            {
                remainTime.gameObject.SetActive(false);
            }
            if (!combine.gameObject.activeInHierarchy)
            {
                combine.gameObject.SetActive(true);
            }
        }
	}
	IEnumerator SetButtons(){
		// Only children of right present at start get a listener, wired one per frame.
		foreach (Transform tr in right) {
			tr.GetComponent<Button> ().onClick.AddListener (() => {
				PutToRightOrLeft(tr);
			});
			yield return null;
		}
		combine.onClick.AddListener (() => {
			ClickToCombine();
		});
	}
	public void ClickToCombine(){
        Debug.Log("combi");
        StartCoroutine(Combine());
	}
	void PutToRightOrLeft(Transform tr){
		// Items toggle between the two parents, and rightChoosing mirrors what sits under left.
		if (tr.parent == left) {
			tr.SetParent (right);
			if (rightChoosing.Contains(tr)) {
				rightChoosing.Remove (tr);
			}
		} else if (tr.parent == right) {
			tr.SetParent (left);
			rightChoosing.Add (tr);
		}
	}
	IEnumerator Combine(){
        if (rightChoosing.Count == 0)
        {
            yield break;
        }
		string allName = string.Empty;
		// Matching uses Contains on the concatenated names, so order does not matter: XSB_XS2_
		// then XSB_XS1_ give 'XSB_XS2_XSB_XS1_', which hits the first recipe.
		foreach (Transform t in rightChoosing) {
			allName += t.name;
		}
        yield return null;
		if (rightChoosing.Count == 2 && allName.Contains ("XSB_XS1_") && allName.Contains ("XSB_XS2_")) {
           yield return HeCheng("XSB_XS13_"); 
		} else if (rightChoosing.Count == 4 && allName.Contains ("XSB_XS12_") && allName.Contains ("XSB_XS7_") &&
			allName.Contains ("XSB_XS8_") && allName.Contains ("XSB_XS9_")) {
            yield return HeCheng("XSB_XS14_");
		}else if (rightChoosing.Count == 2 && allName.Contains ("XSB_XS10_") && allName.Contains ("XSB_XS11_")) {
            yield return HeCheng("XSB_XS15_");
        }
        else if (rightChoosing.Count == 4 && allName.Contains("XSB_XS13_") && allName.Contains("XSB_XS3_") &&
            allName.Contains("XSB_XS4_") && allName.Contains("XSB_XS5_"))
        {
            // This recipe and the next also set the flags that EndCheckShow reads to pick an
            // ending.
            PlayerPrefs.SetInt("EndBestBnedbestst2", 6);
            yield return HeCheng("XSB_XS16_");
        }
        else if (rightChoosing.Count == 3 && allName.Contains("XSB_XS16_") && allName.Contains("XSB_XS14_") &&
            allName.Contains("XSB_XS15_"))
        {
            PlayerPrefs.SetInt("EndBestBnedbestst", 6);
            yield return HeCheng("XSB_XS17_");
        }
        else
        {
            // A wrong combination sends every chosen item back to right, one per frame.
            wrongTime = 1;
            PlayerPrefs.SetInt("XSWrongTime", 120);
            while (left.childCount > 0)
            {
                left.GetChild(0).SetParent(right);
                yield return null;
            }
        }
        // Clears the selection after any non-empty attempt, whether it matched or not.
        rightChoosing = new List<Transform>();
    }
	IEnumerator HeCheng(string finalName){
		// The result item must already exist as a child of right; it moves to left before being
		// shown.
		Transform showT = right.Find (finalName);
		showT.SetParent (left);
		PlayerPrefs.SetInt (finalName,6);
		foreach (Transform t in rightChoosing.ToArray()) {
			// Each consumed item is flagged -6 and hidden, while the result was flagged 6 above.
			PlayerPrefs.SetInt (t.name, -6);
			t.gameObject.SetActive (false);
			yield return null;
		}
		yield return null;
		showT.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		// After 0.4s, everything under left, including the result, returns to right.
		while (left.childCount > 0) {
			left.GetChild (0).SetParent (right);
			yield return null;
		}
    }

    private void OnDisable()
    {
        if (wrongTime >= 0)
        {
            // Stores the end of the cooldown as a date string, so time keeps passing while the
            // panel is closed.
            PlayerPrefs.SetString("XSWrongTime", System.DateTime.Now.AddSeconds(wrongTime).ToString());
        }
    }
}
