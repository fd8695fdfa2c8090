/*
 * Places a key tool. A click-up while one of the three Z1 key tools is selected consumes that tool
 * and activates an inactive key object in its place, then hides this slot. The shown key is
 * flagged 6 and this object -6 in PlayerPrefs.
 */
using UnityEngine;
using GameFrame;
using GameContent;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Z1KeysPut : MonoBehaviour {
    public GameObject[] keys;
    GameObject showKey;
	// Use this for initialization
	void Start () {
        Extend.AddClickUp(gameObject, PutKeys);
    }

    void PutKeys(GameObject go)
    {
        string toolName = UIManager.instance.GetCurrentToolName();
        if (toolName == "Z1_TheKey1" || toolName == "Z1_TheKey2" || toolName == "Z1_TheKey3")
        {
            // When several keys are inactive, the last one in the array is picked.
            foreach (GameObject key in keys)
            {
                if (!key.activeInHierarchy)
                {
                    showKey = key;
                }
            }
            // ShowHide is passed as the UseTool callback and repeats the same reveal and flags.
            UIManager.instance.choosingTool.GetComponent<ClickOnTools>().UseTool(transform.position, Vector3.zero,ShowHide);
            UIManager.instance.choosingTool.GetComponent<ClickOnTools>().DestroyTool();
            showKey.SetActive(true);
            PlayerPrefs.SetInt(showKey.name, 6);
            PlayerPrefs.SetInt(name, -6);
            gameObject.SetActive(false);
        }

    }
    void ShowHide()
    {
        showKey.SetActive(true);
        PlayerPrefs.SetInt(showKey.name, 6);
        PlayerPrefs.SetInt(name, -6);
        gameObject.SetActive(false);
    }
}
