using UnityEngine;
using GameFrame;
using GameContent;
using DG.Tweening;

/// <summary>
/// up and down move the marker choosingK across pos and wrap at both ends. confirm succeeds only on
/// correctIndex.
/// </summary>
public class Z2Shop : AbstractPuzzleSolved
{
    public GameObject up;
    public GameObject down;
    public GameObject confirm;
    public GameObject choosingK;
    public Transform[] pos;
    int currePos;
    [Tooltip("0:电池，1：房卡")]
    public int correctIndex;
    public GameObject show;
    // Use this for initialization
    void Start()
    {
        currePos = 0;
        Extend.AddClickUp(up,CLickUp);
        Extend.AddClickUp(down, ClickDown);
        Extend.AddClickUp(confirm, ShopM);
    }

    private void CLickUp(GameObject go)
    {
        if (go == up)
        {
            SetNextPosIndex();
            choosingK.transform.position = pos[currePos].position;
        }
    }

    private void ClickDown(GameObject o)
    {
        if (o == down)
        {
            SetPreviousIndex();
            choosingK.transform.position = pos[currePos].position;
        }
    }

    private void ShopM(GameObject go)
    {
        if (go == confirm)
        {
            // Success needs the marker on correctIndex, that index not already stored as
            // "Soloved", and stepsNeed met. The key is per index, so each index solves once.
            if (currePos == correctIndex && PlayerPrefs.GetString("Z2Shop" + correctIndex) != "Soloved" && GameFrame.Steps.CheckStep(stepsNeed))
            {
                PuzzleSolve();
                PlayerPrefs.SetString("Z2Shop" + correctIndex, "Soloved");
            }
            else
            {
                Debug.Log((currePos == correctIndex) + ":" + (PlayerPrefs.GetString("Z2Shop" + correctIndex) != "Soloved") + ":" + GameFrame.Steps.CheckStep(stepsNeed));
                // A failure flashes red in 4 yoyo loops of 0.1s (0.4s), then resets to white even
                // if the flash is killed early.
                choosingK.GetComponent<SpriteRenderer>().DOColor(Color.red, .1f).SetLoops(4, LoopType.Yoyo).OnKill(() => { choosingK.GetComponent<SpriteRenderer>().color = Color.white; });
            }
        }
    }

    /// <summary>
    /// up decrements the index. From 0 it wraps to pos.Length-1, which is 3 with four positions.
    /// </summary>
    void SetNextPosIndex()
    {
        currePos--;
        currePos = currePos < 0 ? (pos.Length - 1) : currePos;
    }

    /// <summary>
    /// down increments the index and wraps past the last slot to 0.
    /// </summary>
    void SetPreviousIndex()
    {
        currePos++;
        currePos = currePos > (pos.Length - 1) ? 0 : currePos;
    }

}
