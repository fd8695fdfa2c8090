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
        PutT();
    }
    /// <summary>
    /// Reacts only when the selected tool's name equals putName and show is still hidden. Any other
    /// click does nothing, so the load sequence starts once.
    /// </summary>
    void PutT()
    {
        if (UIManager.instance.GetCurrentToolName() == putName && !show.activeSelf)
        {
            show.SetActive(true);
            // Fades show in from clear over 0.4s. The load sequence starts when that fade ends.
            show.GetComponent<Image>().color = Color.clear;
            show.GetComponent<Image>().DOColor(Color.white, .4f).OnKill(Turn);
        }
    }
    void Turn()
    {
        StartCoroutine(TTTT());
    }
    /// <summary>
    /// Loads the scene and removes the tools des1 and des2 if present. Then TimeChange shows for
    /// 1.6s and TimeChangeXS for 2s, giving about 3.6s before bigBlackBG hides and des is
    /// destroyed.
    /// </summary>
    IEnumerator TTTT()
    {
        ClickToLoadScene.LoadMain(loadFolderName, loadSceneName);
        Transform t1 = UIManager.instance.toolRoot.Find(des1);
        if (t1 != null)
        {
            t1.GetComponent<ClickOnTools>().DestoryTool();
        }
        Transform t2 = UIManager.instance.toolRoot.Find(des2);
        if (t2 != null)
        {
            t2.GetComponent<ClickOnTools>().DestoryTool();
        }
        GameObject g3 =Instantiate( Resources.Load("TimeChange")) as GameObject;
        yield return new WaitForSeconds(1.6f);
        GameObject g2 = Instantiate(Resources.Load("TimeChangeXS")) as GameObject;
        // TimeChangeXS exists for one frame before TimeChange is removed, so the overlays overlap.
        yield return null;
        Destroy(g3);
        yield return new WaitForSeconds(2f);
        Destroy(g2);
        yield return null;
        UIManager.instance.bigBlackBG.SetActive(false);
        Destroy(des);
    }
}
