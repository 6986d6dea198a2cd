/*
 * Runs the sequence of levels. Start registers three sound effects, then the prefab at
 * currentLevelIndex is instantiated and its done and sound events are handled here. Each finished
 * level advances the index and, after levelDelay seconds, replaces the old instance with the next;
 * running out of levels calls die(1).
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Interface;

public class TileMahjongLevelManager : MainGameScript
{
	public LifeHUD lifeHUD;
	public float levelDelay=1;
	public AudioClip goodFX;
	public AudioClip badFX;
    public AudioClip clickFX;

	public TileMahjong[] levels;

	public int currentLevelIndex;
	[ReadOnly]
	public TileMahjong currentLevel;
	[ReadOnly]
	public bool canClick = true;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip clickFXClip;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		clickFXClip = sManager.addSound (clickFX, "SFX");

		addNextLevel();
	}

	void addNextLevel()
	{
		if (currentLevelIndex >= levels.Length)
		{
			Debug.Log("End game good!");
			die (1);
		}
		else
		{
			// The previous level instance is destroyed only here, so it stays in the scene during
			// the delay.
			if (currentLevel != null)
				Destroy (currentLevel.gameObject);
			currentLevel = Instantiate(levels[currentLevelIndex]);
			currentLevel.gameObject.SetActive(true);
			currentLevel.TileMahjongLevelDone += levelDone;
			currentLevel.DoSound += DoSound;
			canClick = true;
		}
	}

	void levelDone()
	{
		canClick = false;
		currentLevelIndex++;
		Invoke ("addNextLevel", levelDelay);
	}

	/// <summary>
	/// 1 plays the good effect; 0 plays the bad effect, takes a life and calls die(0) when
	/// decreaseLifes returns 0; any other value plays the click.
	/// </summary>
	void DoSound(int soundType){
		if (soundType == 1) {
			sManager.Play (goodFXClip);
		}
		else if (soundType == 0) {
			sManager.Play (badFXClip);
			if (lifeHUD.decreaseLifes () == 0) {
				canClick = false;
				Debug.Log ("END GAME BAD");
				die (0);
			}
		}
		else
            sManager.Play(clickFXClip);
	}
}
