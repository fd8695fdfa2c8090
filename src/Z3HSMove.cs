/*
 * Slides rows or columns of tiles. Clicking clickLeft shifts the tiles crossed by a rightward ray
 * from shootPointLeft; clickRight shifts those crossed by a downward ray from shootPointUp. Each
 * tile moves to its predecessor's position, and the first moves by a fixed offset. After the 0.1s
 * tweens, the first tile is placed at a saved position, and CheckCorrect reads five cells with
 * short raycasts to decide whether to call PuzzleSolve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameFrame;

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
    void Shoot(GameObject clicked)
    {
        // RaycastAll returns hits ordered by distance, so moves follows the order of the tiles
        // along the ray.
        var hits = clicked == clickLeft ? Physics2D.RaycastAll(shootPointLeft.position, Vector2.right) : Physics2D.RaycastAll(shootPointUp.position, Vector2.down);
        // Room for nine tiles; only hits tagged Player are stored.
        Transform[] moves = new Transform[9];
        Vector3 lastPos = Vector3.zero;
        int count = 0;
        foreach(RaycastHit2D hit in hits)
        {
            if (hit.transform.CompareTag("Player"))
            {
                // Only the ninth tagged hit sets lastPos; with fewer hits it stays Vector3.zero.
                if (count == 8)
                {
                    lastPos = hit.transform.position;
                }
                moves[count] = hit.transform;
                if (clicked == clickLeft)
                {
                    if (count == 0)
                    {
                        hit.transform.DOMoveX(hit.transform.position.x - 1.8f, 0.1f);
                    }
                    else
                    {
                        // The predecessor's tween has only just started, so its position still
                        // reads as its old spot.
                        hit.transform.DOMoveX(moves[count - 1].position.x, 0.1f);
                    }
                }
                else
                {
                    if (count == 0)
                    {
                        hit.transform.DOMoveY(hit.transform.position.y + 3.5f, 0.1f);
                    }
                    else
                    {
                        hit.transform.DOMoveY(moves[count - 1].position.y, 0.1f);
                    }
                }
                count++;
            }
        }
        // The callback captures moves, so the first tile is relocated after the tweens have run.
        StartCoroutine(RollWait (()=> { moves[0].position = lastPos; }));
    }
    IEnumerator RollWait(System.Action action)
    {
        yield return new WaitForSeconds(0.1f);
        action();
        CheckCorrect();
    }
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
        // Steps are checked after the five cells, so a correct layout still needs the required
        // steps done.
        if (!Steps.CheckStep(stepsNeed))
            return;
        PuzzleSolve();
    }
    string ShootGetName(Vector2 pos)
    {
        // Probes 0.1 units upward from the cell, considering the Water layer only.
        return Physics2D.Raycast(pos, Vector2.up, 0.1f,1<<LayerMask.NameToLayer("Water")).transform.name;
    }
}
