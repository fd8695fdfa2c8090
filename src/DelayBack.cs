/*
 * Goes back to the main view shortly after this object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayBack : MonoBehaviour
{

    private void Start()
    {
        StartCoroutine(DelayedBack());
    }
    IEnumerator DelayedBack()
    {
        // Waits one frame, then 0.2 seconds more, before going back.
        yield return null;
        yield return new WaitForSeconds(.2f);
        GameFrame.UIManager.instance.BackToMainDo();
    }
}
