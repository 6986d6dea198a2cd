/*
 * Runs a click-the-erupting-volcano game. explodeVolcano waits, calls Explode on a volcano picked
 * by volcanoRandom, and restarts itself. A click during an explosion runs takePhoto, which flashes
 * the overlay and disables the next entry of pictures. A click at any other time, or an eruption
 * that ends unclicked, costs a life. Photographing every picture ends the game with 1; running out
 * of lives ends it with 0. canClick and takingPhoto block clicks and new eruptions while a photo
 * is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.Events;
using UnityStandardAssets.ImageEffects;

public class WhackAVolcano : MainGameScript 
{
	public LifeHUD lifeHud;
	public AudioClip badFX;
	public AudioClip photoFX;
	public _2dxFX_GrayScale[] pictures;
	public VolcanoMole[] volcanos;
	public GameObject photoView;
	public ScreenOverlay overlay;
	private float interval;
	/// <summary>
	/// Bounds of the random delay between eruptions after the first, which waits a fixed 2 seconds.
	/// </summary>
	public float minInterva = 3f;
	public float maxInterval = 5f;
	private bool canClick = true;
	private bool takingPhoto;
	private Randomizer volcanoRandom;
	private int pIndex;
	private SoundManager sManager;
	private SoundClip badFXClip;
	private SoundClip photoFXClip;

	void Start () 
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		badFXClip = sManager.addSound (badFX, "SFX");
		photoFXClip = sManager.addSound (photoFX, "SFX");

		foreach (VolcanoMole volcano in volcanos) {
			(volcano.gameObject.AddComponent<VolcanoMouseEvent> ()).MouseEvent += volcanoClick;
			volcano.ExplodeDone +=volcanoDone;
		}

		interval = 2;
		volcanoRandom = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom> (volcanos, false);
		StartCoroutine (explodeVolcano ());


		
	}

	private void volcanoDone (VolcanoMole mole)
	{
		if (!mole.explosionClicked && !gameIsDead) {
			sManager.Play (badFXClip);
			if (lifeHud.decreaseLifes () == 0) {
				canClick = false;
				StopAllCoroutines ();
				Debug.Log ("END GAME BAD");
				die (0);
			}
		}
	}

	private void volcanoClick(VolcanoMole target ,MouseEventType type)
	{
		if (type == MouseEventType.DOWN && canClick && !target.explosionClicked) {

			// Set on any accepted click, so each volcano takes one click until its next eruption
			// resets the flag.
			target.explosionClicked = true;

			if (target.isExploding) {
				StartCoroutine (takePhoto (target));
				Debug.Log ("good click!");
			}
			else {
				Debug.Log ("bad click!");
				sManager.Play (badFXClip);
				if (lifeHud.decreaseLifes () == 0) {
					canClick = false;
					StopAllCoroutines ();
					Debug.Log ("END GAME BAD");
					die (0);
				}
			}
		}
	}

	IEnumerator takePhoto(VolcanoMole target)
	{
		canClick = false;
		takingPhoto = true;
		GameObject pView = Instantiate (photoView);
		pView.transform.position = target.transform.position;
		pView.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		sManager.Play (photoFXClip);
		// Flash: overlay intensity rises to 1 in 0.05 seconds and is tweened back to 0 after the
		// picture changes.
		DOTween.To (getOverlay, setOverlay, 1, 0.05f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.05f);
		Destroy (pView);
		pictures [pIndex].enabled = false;
		pIndex++;
		DOTween.To (getOverlay, setOverlay, 0, 0.05f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.1f);
		canClick = true;
		takingPhoto = false;

		// With three pictures, the third photo ends the game; takingPhoto stays true, so
		// explodeVolcano keeps waiting and starts no more eruptions.
		if(pIndex >= pictures.Length) {
			takingPhoto = true;
			canClick = false;
			Debug.Log ("end game good!");
			die (1);
		}
	}

	private float getOverlay()
	{
		return overlay.intensity;
	}
	private void setOverlay(float value)
	{
		overlay.intensity = value;
	}

	IEnumerator explodeVolcano()
	{
		if (!gameIsDead) {
			yield return new WaitForSeconds (interval);

			if (!gameIsDead) {
				while (takingPhoto) {
					yield return new WaitForEndOfFrame ();
				}

				interval = Random.Range (minInterva, maxInterval);
				int volcanoIndex = volcanoRandom.getRandom ();

				// Rerolls until the chosen volcano is not in its explosion phase.
				while (volcanos[volcanoIndex].isExploding) {
					volcanoIndex = volcanoRandom.getRandom ();
				}
				volcanos [volcanoIndex].Explode ();
				StartCoroutine (explodeVolcano ());
			}
		}
	}

}
