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
	/// Cycles four slots: f goes to s, s to t, t to four, four to f. rotating drops clicks until
	/// the 0.4s moves end.
	/// </summary>
	void Rotate(GameObject go){
		if (rotating) {
			return;
		}
		rotating = true;
		int f = 1;
		int s = 2;
		int t = 3;
		int four = 4;
		if (go == tars [0]) {
			f = 74;
			s = 53;
			t = 70;
			four = 68;
		} else if (go == tars [1]) {
			f = 53;
			s = 41;
			t = 80;
			four = 70;
		} else if (go == tars [2]) {
			f = 41;
			s = 30;
			t = 12;
			four = 80;
		} else if (go == tars [3]) {
			f = 30;
			s = 24;
			t = 13;
			four = 12;
		} else if (go == tars [4]) {
			f = 24;
			s = 3;
			t = 5;
			four = 13;
		}
        // Save f's position before it moves, because four must end up there.
        var fi = this[f].position;
        this[f].DOMove(this[s].position, .4f);
        this[s].DOMove(this[t].position, .4f);
        this[t].DOMove(this[four].position, .4f);
        this[four].DOMove(fi, .4f).OnKill (()=>{
            // Keep four's occupant before its entry is overwritten below.
            Transform ffff = this[four];
            Debug.Log(this[four].name);
            // This order reads each old occupant before its entry is replaced.
            trans[index.IndexOf(four)] = this[t];
            trans[index.IndexOf(t)] = this[s];
            trans[index.IndexOf(s)] = this[f];
            trans[index.IndexOf(f)] = ffff;
			rotating = false;
		});
	}
}
