/*
 * Clicking this UI element destroys the desTar object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickToDes : MonoBehaviour,IPointerClickHandler {

	public GameObject desTar;
	public void OnPointerClick(PointerEventData eventData)
	{
		Destroy (desTar);
	}
}
