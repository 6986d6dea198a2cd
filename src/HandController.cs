/*
 * Launches a push the first time the hand is pressed. The hand starts kinematic; a mouse-down
 * while canClick is true makes it dynamic, pushes it right and turns on the ball's physics. Any
 * collision it enters stops its velocity.
 */
using UnityEngine;
using EduUtils.Events;

public class HandController : MonoBehaviour
{
	public TheIncredibleMachine mainScript;

	public Rigidbody2D thisRigidbody2D;
	public float pushForce = 5f;

	public bool canClick = true;

	// Use this for initialization
	void Start ()
	{
		// Kinematic bodies ignore forces and gravity, so the hand stays still until pushed.
		thisRigidbody2D.isKinematic = true;
		gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += HandClicked;
		gameObject.GetOrAddComponent<ColliderEventSystem> ().ColliderEntered += HandColliderEntered;
	}

	void HandColliderEntered (EduUtils.Events.ColliderEventSystem eventTarget, Collider2D other)
	{
		thisRigidbody2D.velocity = Vector3.zero;
	}

	void HandClicked (GameObject target, EduUtils.Events.MouseEventType type)
	{
		if (type == EduUtils.Events.MouseEventType.DOWN)
			if (canClick)
				HandPushed ();
	}

	//push the ball by the force direction
	public void HandPushed ()
	{
		// Clearing both flags makes the push happen once and stops element dragging in the main
		// script.
		canClick = false;
		mainScript.canClick = false;

		mainScript.DoClickSound();

		mainScript.ballRigidBody2D.simulated = true;
		thisRigidbody2D.isKinematic = false;
		thisRigidbody2D.AddForce (Vector2.right * pushForce);
	}
}
