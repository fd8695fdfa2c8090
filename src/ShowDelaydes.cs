using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ShowDelaydes : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(FadeOutAndDestroy());

    }


    /// <summary>
    /// After 2s, starts a 0.6s fade on each direct child's SpriteRenderer, then destroys this
    /// object once the fade has run.
    /// </summary>
    IEnumerator FadeOutAndDestroy()
    {
        yield return new WaitForSeconds(2);
        foreach(Transform t in transform)
        {
            SpriteRenderer s = t.GetComponent<SpriteRenderer>();
            if (s != null)
            {
                s.DOFade(0, .6f);
            }
        }
        yield return new WaitForSeconds(.6f);
        Destroy(gameObject);
    }
}
