/*
 * Lets a placed tool trigger a scene change. A click with the matching tool fades show in, then
 * loads the target scene, removes two named tools, plays two timed overlays and cleans up. Put
 * gates the click, the fade's OnKill callback hands off to Turn, and LoadSequence runs the rest as
 * a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameContent;
using GameFrame;
public class PutSp : MonoBehaviour, IPointerClickHandler
{
    public string putName;
    public string loadFolderName;
    public string loadSceneName;
    public GameObject show;
    public GameObject des;
    public string des1;
    public string des2;
    public void OnPointerClick(PointerEventData eventData)
    {
        Put();
    }
    /// <summary>
    /// Reacts only when the selected tool's name equals putName and show is still hidden. Any other
    /// click does nothing, so the load sequence starts once.
    /// </summary>
    void Put()
    {
        // The activeSelf check blocks repeat clicks once show is visible, so the sequence starts
        // only once.
        if (UIManager.instance.GetCurrentToolName() == putName && !show.activeSelf)
        {
            show.SetActive(true);
            show.GetComponent<Image>().color = Color.clear;
            // OnKill fires when the 0.4s fade completes, so Turn starts only after show is fully
            // opaque.
            show.GetComponent<Image>().DOColor(Color.white, .4f).OnKill(Turn);
        }
    }
    void Turn()
    {
        StartCoroutine(LoadSequence());
    }
    IEnumerator LoadSequence()
    {
        ClickToLoadScene.LoadMain(loadFolderName, loadSceneName);
        Transform tool1 = UIManager.instance.toolRoot.Find(des1);
        // Either tool may be absent from toolRoot; that removal is then skipped.
        if (tool1 != null)
        {
            tool1.GetComponent<ClickOnTools>().DestroyTool();
        }
        Transform tool2 = UIManager.instance.toolRoot.Find(des2);
        if (tool2 != null)
        {
            tool2.GetComponent<ClickOnTools>().DestroyTool();
        }
        GameObject timeChange =Instantiate( Resources.Load("TimeChange")) as GameObject;
        // TimeChangeXS is created 1.6s in, and TimeChange is destroyed one frame later, so the two
        // overlap briefly.
        yield return new WaitForSeconds(1.6f);
        GameObject timeChangeXS = Instantiate(Resources.Load("TimeChangeXS")) as GameObject;
        yield return null;
        Destroy(timeChange);
        yield return new WaitForSeconds(2f);
        Destroy(timeChangeXS);
        yield return null;
        // About 3.6s after the fade ends, hides the black background and destroys des.
        UIManager.instance.bigBlackBG.SetActive(false);
        Destroy(des);
    }
}
