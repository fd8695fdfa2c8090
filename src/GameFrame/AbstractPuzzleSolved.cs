/*
 * Abstract base for puzzle behaviours: it holds two step strings and the objects to reveal.
 * PuzzleSolve plays the solve sound before revealing, and marks are keyed by object name, so
 * same-named objects share one mark.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameFrame
{
    public abstract class AbstractPuzzleSolved : MonoBehaviour
    {
        public string stepsNeed;
        public string stepsAdd;
        public List<GameObject> solvedShow = new List<GameObject>();//解开后显示

        /// <summary>
        /// Shows solvedShow, each marked 6 so GameSave restores it.
        /// </summary>
        public void PuzzleSolve()
        {
            SoundsManager.Play_PuzzleSolve();
            foreach (GameObject obj in solvedShow)
            {
                if (obj == null) continue;
                obj.SetActive(true);
                PlayerPrefs.SetInt(obj.name, 6);
            }
        }
    }
}
