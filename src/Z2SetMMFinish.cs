/*
 * On start, calls GameController.CleanSecondary, spawns the TimeChange overlay and loads the Z3
 * right hall scene.
 */
using UnityEngine;
using GameContent;
using GameFrame;
public class Z2SetMMFinish : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameController.CleanSecondary();
        Instantiate(Resources.Load("TimeChange"));
        ClickToLoadScene.LoadMain("Z3", "Z3HallRight");
    }

}
