/*
 * A click-up on this object dismisses it by returning to the main view through UIManager.
 */
using UnityEngine;

public class DialugueNo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GameFrame.Extend.AddClickUp(gameObject, No);
    }


    private void No(GameObject go)
    {

        GameFrame.UIManager.instance.BackToMainDo();
    }
}
