using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;

/// <summary>
/// Checks if WallE (robot) went through the cretain point and
/// if yes then it opens and closes the sign to show WallE if he went to the correct path 
/// or not.
/// </summary>
public class CanCoverController : MonoBehaviour
{
	/// <summary>
	/// Indexes of the cover 0=unclosed 1=closed
	/// </summary>
	public ObjectSequence cover;

	public Transform robot;

	void Start()
	{
		ColliderEventSystem colliderEventSystem=this.gameObject.GetOrAddComponent<ColliderEventSystem>();
		colliderEventSystem.TriggerEntered+=this.CoverTriggerEntered;
		colliderEventSystem.TriggerExited+=this.CoverTriggerExited;
	}

	private void CoverTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
	{
		// The match is by name, so any collider named like the robot closes the cover. The cover
		// stays closed while the robot is inside.
		if (other.name==robot.name && cover.CurrentChildIndex==0)
		{
			cover.setCurrentChildIndex(1);
		}
	}

	private void CoverTriggerExited(ColliderEventSystem eventTarget, Collider2D other)
	{
		// The cover opens again only when the robot leaves, and only if it is currently closed.
		if (other.name==robot.name && cover.CurrentChildIndex==1)
		{
			cover.setCurrentChildIndex(0);
		}
	}
}
