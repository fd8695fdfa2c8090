/*
 * Runs an abacus-style puzzle in which every object in moveTars gets an Abacus_Child that forwards
 * its taps back here. Each tap moves that bead to its next stop in trs along one axis. Once the
 * required step is reached and every bead's stop index matches its digit in correctOrder, the
 * puzzle locks and reports itself solved.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameFrame;

namespace GameContent
{
    public class AbacusDoor : AbstractPuzzleSolved
    {

        public List<GameObject> moveTars;
        public List<Transform> trs;
        public bool _moveX;
        public string correctOrder;
        private bool _finish = false;

        void Start()
        {
            // Every bead starts lined up with trs[0] on the moving axis, which matches the child's
            // default order of 0.
            float tempx=trs[0].position.x;
            float tempy=trs[0].position.y;
            for (int i = 0; i < moveTars.Count; i++)
            {
                GameObject go = moveTars[i];
                go.AddComponent<Abacus_Child>().SetParent(this);
                if (_moveX)
                {
                    go.transform.position = new Vector3(tempx, go.transform.position.y, go.transform.position.z);

                }
                else
                {
                    go.transform.position = new Vector3(go.transform.position.x, tempy, go.transform.position.z);

                }

            }
        }

        public void ChildrenClick(Abacus_Child ac)
        {
            if (_finish) return;
            // The order wraps round the stops: with three entries in trs it goes 0, 1, 2 and then
            // back to 0.
            ac.order = ac.order >= trs.Count - 1 ? 0 : ac.order + 1;
            if (_moveX)
            {
                ac.transform.DOMoveX(trs[ac.order].position.x, 0.1f);
            }
            else
            {
                ac.transform.DOMoveY(trs[ac.order].position.y, 0.1f);
            }
            if (GameFrame.Steps.CheckStep(stepsNeed))
            {
                for (int i = 0; i < moveTars.Count; i++)
                {
                    // Character i of correctOrder is bead i's required stop, so correctOrder needs
                    // at least moveTars.Count characters or Substring throws.
                    if (moveTars[i].GetComponent<Abacus_Child>().order.ToString() != correctOrder.Substring(i, 1))
                    {
                        return;
                    }
                }
                // Set before solving so that any later tap returns at once.
                _finish = true;
                if (!string.IsNullOrEmpty(stepsAdd))
                {
                    Steps.AddStep(stepsAdd);
                }
                PuzzleSolve();
            }

        }

        bool IsEqual(float f1, float f2)
        {
            return (f1 - f2 < 0.1f);
        }
    }
}
