using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FanZhuan : MonoBehaviour,IPointerClickHandler {

	public Sprite s2;
	Sprite raw;
    private bool hasF;
    private bool fing;
    // Use this for initialization
    void Start () {
        raw = GetComponent<Image>().sprite;
	}

	/// <summary>
	/// Squashes X to 0 over 0.2s, swaps the sprite, then scales back up. fing drops clicks
	/// mid-flip. Odd flips show s2, even flips the original.
	/// </summary>
	void FanZ () {
        if (fing)
        {
            return;
        }
        fing = true;
        Sprite showTurn = hasF ? raw : s2;
       
        transform.DOScaleX(0, .2f).OnKill(()=> {
            GetComponent<Image>().sprite = showTurn;
            transform.DOScale(1, .2f);
            hasF = !hasF;
            fing = false;
        });

	}

    public void OnPointerClick(PointerEventData eventData)
    {
        FanZ();
    }
}
