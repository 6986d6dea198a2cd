/*
 * Runs one eruption attempt per Explode call: smoke for 2 seconds, then, with chance
 * explodeChance, an explosion. Lava flow follows 1.5 seconds later and cleanup 4 seconds after
 * that, ending with ExplodeDone. Otherwise the smoke just hides and no event fires. isExploding is
 * true from the start of the explosion until cleanup.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Events;
using UnityEngine.Events;

public class VolcanoMole : MonoBehaviour {

	public bool isExploding;
	public ParticleSystemEvent smoke;
	public ParticleSystemEvent explosion;
	public ParticleSystemEvent flow;
	public float explodeChance = 0.5f;
	public bool explosionClicked = false;
	
	public event UnityAction<VolcanoMole> ExplodeDone;

	public void Explode()
	{
		explosionClicked = false;
		StartCoroutine(doExplode());
	}

	IEnumerator doExplode()
	{
		smoke.gameObject.SetActive (true);
		smoke.attachedParticleSystem.Play ();
		yield return new  WaitForSeconds(2f);

		if (Random.value <= explodeChance) {
			isExploding = true;
			// Reset again so a click during the smoke phase does not count for this eruption.
			explosionClicked = false;
			explosion.gameObject.SetActive (true);
			explosion.attachedParticleSystem.Play ();

			yield return new  WaitForSeconds(1.5f);

			flow.gameObject.SetActive (true);
			flow.attachedParticleSystem.Play ();

			yield return new  WaitForSeconds(4f);
			

			smoke.gameObject.SetActive (false);
			explosion.gameObject.SetActive (false);
			flow.gameObject.SetActive (false);
			isExploding = false;

			if (ExplodeDone != null)
				ExplodeDone (this);
		}
		else
		{
			smoke.gameObject.SetActive (false);
			explosionClicked = false;
		}
	}
}
