/*
 * One second after start, returns to the main view, spawns the TimeChange overlay and loads the Z5
 * left room scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameContent;
using GameFrame;
public class ShowToLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(LoadAfterDelay());
    }
    IEnumerator LoadAfterDelay()
    {
        // The first step runs only after this one-second wait.
        yield return new WaitForSeconds(1);
        UIManager.instance.BackToMainDo();
        Instantiate(Resources.Load("TimeChange"));
        ClickToLoadScene.LoadMain("Z5","Z5LeftRoom");
    }
}
