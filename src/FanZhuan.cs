using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FanZhuan : MonoBehaviour,IPointerClickHandler {

	public Sprite s2;
	Sprite raw;
    private bool flipped;
    private bool flipping;
    // Use this for initialization
    void Start () {
        raw = GetComponent<Image>().sprite;
	}

	/// <summary>
	/// Squashes X to 0 over 0.2s, swaps the sprite, then scales back up. flipping drops clicks
	/// mid-flip. Odd flips show s2, even flips the original.
	/// </summary>
	void Flip () {
        if (flipping)
        {
            return;
        }
        flipping = true;
        Sprite showTurn = flipped ? raw : s2;
       
        transform.DOScaleX(0, .2f).OnKill(()=> {
            GetComponent<Image>().sprite = showTurn;
            transform.DOScale(1, .2f);
            flipped = !flipped;
            flipping = false;
        });

	}

    public void OnPointerClick(PointerEventData eventData)
    {
        Flip();
    }
}
