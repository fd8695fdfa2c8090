using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameFrame;
using GameContent;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Change4Positions : MonoBehaviour {

	public List<Transform> trans;
	public GameObject[] tars;
    public List<int> index;
	private bool rotating;
    /// <summary>
    /// Looks up the transform in the slot with id i. An id missing from index gives IndexOf -1, and
    /// the list access throws.
    /// </summary>
    public Transform this[int i]
    {
        get
        {
            return trans[index.IndexOf(i)];
        }
    }
	void Start () {
		foreach(GameObject g in tars){
			Extend.AddClickUp (g, Rotate);
			g.layer = LayerMask.NameToLayer ("Clickable");
		}
	}
	/// <summary>
	/// Cycles four slots: first goes to second, second to third, third to fourth, fourth to first.
	/// rotating drops clicks until the 0.4s moves end.
	/// </summary>
	void Rotate(GameObject go){
		if (rotating) {
			return;
		}
		rotating = true;
		int first = 1;
		int second = 2;
		int third = 3;
		int fourth = 4;
		if (go == tars [0]) {
			first = 74;
			second = 53;
			third = 70;
			fourth = 68;
		} else if (go == tars [1]) {
			first = 53;
			second = 41;
			third = 80;
			fourth = 70;
		} else if (go == tars [2]) {
			first = 41;
			second = 30;
			third = 12;
			fourth = 80;
		} else if (go == tars [3]) {
			first = 30;
			second = 24;
			third = 13;
			fourth = 12;
		} else if (go == tars [4]) {
			first = 24;
			second = 3;
			third = 5;
			fourth = 13;
		}
        // Save first's position before it moves, because fourth must end up there.
        var firstPos = this[first].position;
        this[first].DOMove(this[second].position, .4f);
        this[second].DOMove(this[third].position, .4f);
        this[third].DOMove(this[fourth].position, .4f);
        this[fourth].DOMove(firstPos, .4f).OnKill (()=>{
            // Keep fourth's occupant before its entry is overwritten below.
            Transform fourthOccupant = this[fourth];
            Debug.Log(this[fourth].name);
            // This order reads each old occupant before its entry is replaced.
            trans[index.IndexOf(fourth)] = this[third];
            trans[index.IndexOf(third)] = this[second];
            trans[index.IndexOf(second)] = this[first];
            trans[index.IndexOf(first)] = fourthOccupant;
			rotating = false;
		});
	}
}
