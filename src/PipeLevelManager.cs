/*
 * Plays the pipe levels in order, keeping only the current one active and routing its DoSound and
 * EndLevel events here; a result of 1 advances, calling die(1) after the last level, and any other
 * result calls die(0).
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;

public class PipeLevelManager : MainGameScript
{
	public AudioClip goodFX;
	public AudioClip clickFX;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip clickFXClip;

	public PipeGameLevel[] levels;

	public int currentLevel;

	void Start ()
	{	
		SoundManager.reset();
		sManager=SoundManager.getInstance();
		goodFXClip=this.sManager.addSound(goodFX,"SFX");
		clickFXClip=this.sManager.addSound(clickFX,"SFX");

		this.showLevel();
	}

	private void showLevel()
	{
		for (int i=0;i<this.levels.Length;i++)
			this.levels[i].gameObject.SetActive(false);
		this.levels[this.currentLevel].gameObject.SetActive(true);
		this.levels[this.currentLevel].DoSound+=this.DoSound;
		this.levels[this.currentLevel].EndLevel+=this.levelDone;
	}

	private void levelDone(int result)
	{
		if (result==1)
		{
			Debug.Log("Level good");
			this.currentLevel++;
			// With three levels, finishing index 2 makes currentLevel 3, which fails this test and
			// ends the game with die(1).
			if (this.currentLevel<this.levels.Length)
				this.showLevel();
			else
			{
				Debug.Log("END GAME GOOD!");
				this.die(1);
			}
		}else
		{
			Debug.Log("END GAME BAD!");
			die(0);
		}
	}

	private void EndGameBad()
	{
		Debug.Log("END GAME BAD!");
		this.die(0);
	}

	private void DoSound(int soundType)
	{
		// Type 1 plays the success clip; any other value plays the click clip.
		if (soundType==1)
			this.sManager.Play(goodFXClip);
		else
			this.sManager.Play(clickFXClip);
	}
}
