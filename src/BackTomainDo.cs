/*
 * Returns to the main view through UIManager.BackToMainDo when this object receives a click-up.
 */
using UnityEngine;

public class BackTomainDo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameFrame.Extend.AddClickUp(gameObject, Back);
	}

    private void Back(GameObject g)
    {
        GameFrame.UIManager.instance.BackToMainDo();
    }
}
