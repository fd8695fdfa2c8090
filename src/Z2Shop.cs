/*
 * A selector puzzle: up and down move the choosingK marker through the pos slots with wraparound,
 * and confirm checks the chosen slot. A correct choice that is not yet solved and has its required
 * steps done calls PuzzleSolve and records the solve in PlayerPrefs; anything else flashes the
 * marker red.
 */
using UnityEngine;
using GameFrame;
using GameContent;
using DG.Tweening;

public class Z2Shop : AbstractPuzzleSolved
{
    public GameObject up;
    public GameObject down;
    public GameObject confirm;
    public GameObject choosingK;
    public Transform[] pos;
    /// <summary>
    /// Index into pos, starting at 0.
    /// </summary>
    int currentPos;
    [Tooltip("0:电池，1：房卡")]
    public int correctIndex;
    public GameObject show;
    // Use this for initialization
    void Start()
    {
        currentPos = 0;
        Extend.AddClickUp(up,ClickUp);
        Extend.AddClickUp(down, ClickDown);
        Extend.AddClickUp(confirm, ClickConfirm);
    }

    private void ClickUp(GameObject go)
    {
        if (go == up)
        {
            SetNextPosIndex();
            choosingK.transform.position = pos[currentPos].position;
        }
    }

    private void ClickDown(GameObject o)
    {
        if (o == down)
        {
            SetPreviousIndex();
            choosingK.transform.position = pos[currentPos].position;
        }
    }

    private void ClickConfirm(GameObject go)
    {
        if (go == confirm)
        {
            // Solved state is keyed by correctIndex, for example 'Z2Shop1', so instances with
            // different indices are tracked separately.
            if (currentPos == correctIndex && PlayerPrefs.GetString("Z2Shop" + correctIndex) != "Soloved" && GameFrame.Steps.CheckStep(stepsNeed))
            {
                PuzzleSolve();
                PlayerPrefs.SetString("Z2Shop" + correctIndex, "Soloved");
            }
            else
            {
                Debug.Log((currentPos == correctIndex) + ":" + (PlayerPrefs.GetString("Z2Shop" + correctIndex) != "Soloved") + ":" + GameFrame.Steps.CheckStep(stepsNeed));
                // Four 0.1s yoyo loops flash red twice, then OnKill resets the colour to white.
                choosingK.GetComponent<SpriteRenderer>().DOColor(Color.red, .1f).SetLoops(4, LoopType.Yoyo).OnKill(() => { choosingK.GetComponent<SpriteRenderer>().color = Color.white; });
            }
        }
    }

    void SetNextPosIndex()
    {
        // Up moves toward lower indices: with 3 slots, 0 wraps to 2.
        currentPos--;
        currentPos = currentPos < 0 ? (pos.Length - 1) : currentPos;
    }

    void SetPreviousIndex()
    {
        // Down moves toward higher indices, wrapping from the last slot back to 0.
        currentPos++;
        currentPos = currentPos > (pos.Length - 1) ? 0 : currentPos;
    }

}
