/*
 * Toggles a magnet with a two-state button. Turning it on shows the trigger zone and starts
 * blinking the lights. A ball entering the zone while the magnet is on has its position frozen.
 * Turning it off stops the blinking, hides every light and the zone, and unfreezes the held ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;

public class MagnetController : MonoBehaviour
{
	public ObjectSequence button;
	public UnityEngine.GameObject[] lights;
	public UnityEngine.GameObject effectZone;
	public float blinkLightsSpeed = 0.2f;

	private Rigidbody2D ballRigidBody2D;

	private Coroutine lightsCoroutine = null;
	private bool isMagnetOn = false;

	void Start ()
	{
		effectZone.GetOrAddComponent<ColliderEventSystem> ().TriggerEntered += MagnetZoneEntered;
		button.gameObject.GetOrAddComponent<SequenceMouseEvent> ().MouseEvent += ButtonClicked;
	}

	void ButtonClicked (ObjectSequence target, EduUtils.Events.MouseEventType type)
	{
		if (type == EduUtils.Events.MouseEventType.DOWN)
		{
			// Child index 0 is the off state and 1 the on state; MagnetZoneEntered checks the same
			// index.
			int currentIndex = (int)target.CurrentChildIndex; 

			if (currentIndex == 0)
			{
				effectZone.SetActive (true);
				target.setCurrentChildIndex (1);

				isMagnetOn = true;
				lightsCoroutine = StartCoroutine (BlinkLights ());
			}
			else
			{
				isMagnetOn = false;
				if (lightsCoroutine != null)
				{
					// The coroutine is stopped at once rather than left to see isMagnetOn false at
					// its next wake-up, so the hidden lights are not toggled back on.
					StopCoroutine (lightsCoroutine);
					lightsCoroutine = null;
				}
				foreach (GameObject light in lights)
				{
					light.SetActive (false);
				}

				effectZone.SetActive (false);
				target.setCurrentChildIndex (0);

				if (ballRigidBody2D != null)
				{
					ballRigidBody2D.constraints = RigidbodyConstraints2D.None;
					ballRigidBody2D = null;
				}
			}
		}
	}

	void MagnetZoneEntered (ColliderEventSystem eventTarget, Collider2D other)
	{
		if (button.CurrentChildIndex == 0)
			return;
		// Balls are matched by name: any collider whose object name contains "ball" is held. Only
		// the last one held is released when the magnet turns off.
		if (other.name.Contains ("ball"))
		{
			ballRigidBody2D = other.attachedRigidbody;
			if (ballRigidBody2D.constraints != RigidbodyConstraints2D.FreezePosition)
			{
				ballRigidBody2D.constraints = RigidbodyConstraints2D.FreezePosition;
			}
		}
	}

	/// <summary>
	/// Each light flips every blinkLightsSpeed seconds, so lights that start in opposite states
	/// alternate. The loop exits once isMagnetOn is cleared.
	/// </summary>
	IEnumerator BlinkLights ()
	{
		while (isMagnetOn)
		{
			foreach (GameObject light in lights)
			{
				light.SetActive (!light.activeSelf);
			}
			
			yield return new WaitForSeconds (blinkLightsSpeed);
		}
	}
}
