/*
 * Shows the highlight object while the mouse is over this object's collider.
 */
using UnityEngine;

public class FormController : MonoBehaviour {
	public GameObject highlight;

	void OnMouseEnter()
	{
		highlight.SetActive (true);
	}

	void OnMouseExit()
	{
		highlight.SetActive (false);
	}
}
