/*
 * Lets the player drag an object with the mouse while lifting it and its sprite-bearing direct
 * children above other sprites. Pressing raises the trailing digit of each sorting layer name by
 * three, releasing lowers it by three, and dragging snaps the object to the cursor. The press and
 * release handlers undo each other, so they must stay paired. Only dragging checks the main
 * script's canClick flag; the layer shifts do not.
 */
using UnityEngine;

public class ElementController : MonoBehaviour
{
	public TheIncredibleMachine mainScript;

	/// <summary>
	/// Cached in Start and then used on every drag frame.
	/// </summary>
	private Transform thisTransform;
	private Vector3 mousePos;

	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
	}

	void OnMouseDown ()
	{
		//sort Layer
		SpriteRenderer sprite = null;
		try
		{
			sprite = GetComponent<SpriteRenderer> ();
		}
		catch { }

		if (sprite != null)
		{
			string layerName = sprite.sortingLayerName;
			// Only the last character of the layer name is read, so "foreground2" gives 2 and the
			// sprite is moved to "foreground5". A name that does not end in a digit makes
			// int.Parse throw.
			int number = int.Parse (layerName.Substring (layerName.Length - 1, 1));
			number += 3;
			sprite.sortingLayerName = "foreground" + number;
		}

		if (transform.childCount > 0)
		{
			// Only direct children are visited; deeper descendants keep their layers.
			foreach (Transform child in transform) {

				SpriteRenderer sprite2 = null;
				try
				{
					sprite2 = child.gameObject.GetComponent<SpriteRenderer> ();
				}
				catch { }
				if (sprite2 != null)
				{
					string layerName = sprite2.sortingLayerName;
					int number = int.Parse (layerName.Substring (layerName.Length - 1, 1));
					number += 3;
					sprite2.sortingLayerName = "foreground" + number;
				}
			}
		}
	}

	void OnMouseUp ()
	{
		//sort Layer
		SpriteRenderer sprite = null;
		try
		{
			sprite = GetComponent<SpriteRenderer> ();
		}
		catch { }

		if (sprite != null)
		{
			string layerName = sprite.sortingLayerName;
			int number = int.Parse (layerName.Substring (layerName.Length - 1, 1));
			// Reverses the shift made on press, so "foreground5" returns to "foreground2".
			number -= 3;
			sprite.sortingLayerName = "foreground" + number;
		}

		if (transform.childCount > 0)
		{
			foreach (Transform child in transform) {
			
				SpriteRenderer sprite2 = null;
				try
				{
					sprite2 = child.gameObject.GetComponent<SpriteRenderer> ();
				}
				catch { }
				if (sprite2 != null)
				{
					string layerName = sprite2.sortingLayerName;
					int number = int.Parse (layerName.Substring (layerName.Length - 1, 1));
					number -= 3;
					sprite2.sortingLayerName = "foreground" + number;
				}
			}
		}
	}

	void OnMouseDrag ()
	{
		if (!mainScript.canClick)
			return;
		
		Vector3 mirroredScale = new Vector3(-1f, 1f, 1f);		

		// A flipped element keeps its mirroring as exactly (-1, 1, 1), and any other scale is
		// reset to (1, 1, 1) while it is held.
		if (thisTransform.localScale.x < 0f)
		{
			if (thisTransform.localScale != mirroredScale)
				thisTransform.localScale = mirroredScale;
		}
		else if (thisTransform.localScale != Vector3.one)
			thisTransform.localScale = Vector3.one;

		// The screen point is converted through the shared camera, and z is zeroed so the object
		// stays in the 2D plane.
		mousePos = EduUtils.Common.EDUCam.Instance.attachedCamera.ScreenToWorldPoint (Input.mousePosition);
		mousePos.z = 0f;
		thisTransform.position = mousePos;
	}
}
