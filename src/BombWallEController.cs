/*
 * Makes the object a one-shot bomb: a trigger contact from a collider named "robot" spawns the
 * explosion effect at its position, asks the level manager for sound 2, and destroys the object.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;

public class BombWallEController : MonoBehaviour
{
	/// <summary>
	/// The effect spawned where the bomb explodes when the robot touches it
	/// </summary>
	public ParticleSystemCleaner bombEffectPrefab;

	private WallELevelManager mainScript;

	void Start()
	{
		this.mainScript=GameObject.Find("SCRIPT").GetComponent<WallELevelManager>();
		this.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered+=this.BombWallEController_TriggerEntered;
	}

	private void BombWallEController_TriggerEntered(EduUtils.Events.ColliderEventSystem eventTarget, Collider2D other)
	{
		if(other.name=="robot")
		{
			// Unsubscribing first keeps the handler from running again before the deferred Destroy
			// takes effect.
			this.gameObject.GetComponent<ColliderEventSystem>().TriggerEntered-=this.BombWallEController_TriggerEntered;
			Instantiate(bombEffectPrefab,this.transform.position,Quaternion.identity);
			this.mainScript.DoSound(2);
			Destroy(this.gameObject);
		}
	}
}
