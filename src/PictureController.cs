using EduUtils.Events;
using UnityEngine;


/// <summary>
/// Holds data set on a picture object. This class has no behaviour of its own.
/// </summary>
public class PictureController : MonoBehaviour {

    /// <summary>
    /// This property indicates whether this object is on the side.
    /// </summary>
    public bool isSidePicture;
    /// <summary>
    /// This property indicates whether this object is not the one it should be.
    /// </summary>
    public bool isBadPicture;
    /// <summary>
    /// Original parent for this image.
    /// </summary>
    public Transform originalParent;
    /// <summary>
    /// Original position for this image.
    /// </summary>
    public Vector3 originalPosition = Vector3.zero;
}
