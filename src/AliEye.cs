using UnityEngine;

using EduUtils.Common;

/// <summary>
/// The first pupil follows the mouse and the second copies its angle. The static parts are reset to
/// zero rotation every frame.
/// </summary>
public class AliEye : MonoBehaviour
{
	public Transform[] rotatingPart;
	public Transform[] staticParts;
	// Update is called once per frame
	void Update ()
	{
		//get mouse position in the world
		Vector3 mousePoz = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(EDUCam.Instance.mousePosition);
				mousePoz.z = 0;
		this.rotatingPart[0].LookAt2D(mousePoz);
		this.rotatingPart[1].eulerAngles = this.rotatingPart[0].eulerAngles;
		foreach(Transform t in staticParts)
		{
			t.eulerAngles=Vector3.zero;
		}
		
	}
}
