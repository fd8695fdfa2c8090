using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameFrame;

/// <summary>
/// Each click shifts one row left or one column up. The tiles move along one step and the first
/// wraps to the far end.
/// </summary>
public class Z3HSMove : AbstractPuzzleSolved {
    public Transform shootPointUp;
    public Transform shootPointLeft;
    public Transform cUp;
    public Transform cDown;
    public Transform cLeft;
    public Transform cRight;
    public Transform cCenter;
    public GameObject clickLeft;
    public GameObject clickRight;
    // Use this for initialization
    void Start ()
    {
        Extend.AddClickUp(clickLeft, Shoot);
        Extend.AddClickUp(clickRight, Shoot);
    }
    void Shoot(GameObject left)
    {
        // The left click casts right from shootPointLeft. The other casts down from shootPointUp.
        // Hits come nearest first.
        var ss = left == clickLeft ? Physics2D.RaycastAll(shootPointLeft.transform.position, Vector2.right) : Physics2D.RaycastAll(shootPointUp.transform.position, Vector2.down);
        // A line holds at most 9 tagged tiles. A tenth would overrun the array.
        Transform[] moves = new Transform[9];
        Vector3 lastPos = Vector3.zero;
        int count = 0;
        foreach(RaycastHit2D rh in ss)
        {
            if (rh.transform.CompareTag("Player"))
            {
                // The ninth tile's position is where the first tile lands, so a line needs exactly
                // 9 tiles.
                if (count == 8)
                {
                    lastPos = rh.transform.position;
                }
                moves[count] = rh.transform;
                if (left == clickLeft)
                {
                    if (count == 0)
                    {
                        // The first tile slides 1.8 units left (3.5 up for a column) and then
                        // jumps to lastPos.
                        rh.transform.DOMoveX(rh.transform.position.x - 1.8f, 0.1f);
                    }
                    else
                    {
                        // Each later tile moves to its predecessor's spot, read in the same frame
                        // before any tween has moved it.
                        rh.transform.DOMoveX(moves[count - 1].transform.position.x, 0.1f);
                    }
                }
                else
                {
                    if (count == 0)
                    {
                        rh.transform.DOMoveY(rh.transform.position.y + 3.5f, 0.1f);
                    }
                    else
                    {
                        rh.transform.DOMoveY(moves[count - 1].transform.position.y, 0.1f);
                    }
                }
                count++;
            }
        }
        // After the 0.1s tweens, the first tile snaps to lastPos, then the pattern is checked.
        StartCoroutine(RollWait (()=> { moves[0].position = lastPos; }));
    }
    IEnumerator RollWait(System.Action ac)
    {
        yield return new WaitForSeconds(0.1f);
        ac();
        CheckCorrect();
    }
    /// <summary>
    /// Solved only when the five check points read 3, 7, 2, 5 and 6 (up, down, left, right, center)
    /// and stepsNeed passes.
    /// </summary>
    void CheckCorrect()
    {
        if (ShootGetName(cUp.position) != "Z3Num3")
            return;
        if (ShootGetName(cDown.position) != "Z3Num7")
            return;
        if (ShootGetName(cLeft.position) != "Z3Num2")
            return;
        if (ShootGetName(cRight.position) != "Z3Num5")
            return;
        if (ShootGetName(cCenter.position) != "Z3Num6")
            return;
        if (!Steps.CheckStep(stepsNeed))
            return;
        PuzzleSolve();
    }
    /// <summary>
    /// Each check point needs a Water-layer collider within 0.1 units above it. Otherwise the empty
    /// hit has no transform.
    /// </summary>
    string ShootGetName(Vector2 pos)
    {
        return Physics2D.Raycast(pos, Vector2.up, 0.1f,1<<LayerMask.NameToLayer("Water")).transform.name;
    }
}
