/*
 * Types out this Text's existing content, then pops show in with an overshooting scale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TxtTypeShowScroe : MonoBehaviour {

	public Text text;
	public GameObject show;
	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		string fullText = text.text;
		text.text = string.Empty;
		// Allows 0.1s per character, so a 20-character text takes 2 seconds; rich text tags are
		// honoured.
		text.DOText (fullText, fullText.Length * .1f, true).OnKill (PopInShow);
	}
	void PopInShow(){
		show.SetActive(true);
		show.transform.localScale = Vector3.zero;
		show.transform.DOScale (1, .8f).SetEase(Ease.OutBack);
	}
}
