/*
 * Plays TheIncredibleMachine levels in order, creating each one from levels and turning its
 * DoSound codes into sounds or a heart loss. A finished level advances currentLevelIndex and loads
 * the next one after levelDelay. Passing the last level wins the game, and losing every heart ends
 * it. The replay button reloads the current level and carries over its remaining balls.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Sound;

public class TheIncredibleMachineLevelManager : MainGameScript
{
    public LifeHUD lifeHud;
    public AudioClip clickFX, goodFX, badFX;
    public TheIncredibleMachine[] levels;
    public GameObject replayButton;
    public int currentLevelIndex = 0;
    [ReadOnly]
    public TheIncredibleMachine currentLevel;
    
    public float levelDelay = 1f, gridMoveSpeed = 2f;
    [ReadOnly]
    public bool canClick = true;

    /// <summary>
    /// A value of -1 means there is no ball count to carry over; ReplayLevel sets it and
    /// addNextLevel uses it once.
    /// </summary>
    private int resetRemainingBalls = -1;
	//SOUND
	public SoundManager sManager;
    private SoundClip clickFXClip;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;

    // Use this for initialization
    void Start ()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");

		replayButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReplayLevel;
        addNextLevel();
    }

    

    private void addNextLevel()
    {
        if (currentLevelIndex >= levels.Length)
        {
            Debug.Log("End game good!");
			
			die(1);
            return;
        }
        if (currentLevel != null)
        {
            // The old level's collider handlers are detached before its object is destroyed.
            currentLevel.bottomWall.GetOrAddComponent<ColliderEventSystem>().ColliderEntered -= currentLevel.BottomWallReached;
            currentLevel.bucketBottom.GetOrAddComponent<ColliderEventSystem>().TriggerEntered -= currentLevel.BucketBottomReached;
            Destroy(currentLevel.gameObject);
        }

        currentLevel = Instantiate(levels[currentLevelIndex]);
        currentLevel.gameObject.SetActive(true);
        
        currentLevel.TheIncredibleMachineLevelDone += levelDone;
        currentLevel.DoSound += DoSound;

        // Set right after Instantiate, before the copy's Start runs, so its first putQ already
        // shows the carried count.
        if (resetRemainingBalls > -1)
        {
            currentLevel.remainingLifeBalls = resetRemainingBalls;
            resetRemainingBalls = -1;
        }
        
        canClick = true;
    }

    private void ReplayLevel(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            canClick = false;
            resetRemainingBalls = currentLevel.remainingLifeBalls;
            addNextLevel();
        }
    }
    private void levelDone(int result)
    {
        canClick = false;
        // Only a positive result advances the index; otherwise the same level reloads.
        if (result > 0)
        {
            currentLevelIndex++;
        }
        Invoke("addNextLevel", levelDelay);
        
    }

    private void DoSound(int soundType)
    {
		if(soundType == 1){
            sManager.Play(goodFXClip);
        }
		else if (soundType == 0){
            sManager.Play(badFXClip);
        }
		else if (soundType == 2){
            sManager.Play(clickFXClip);
        }
		else
		{
			// Code 3, or any code not listed above, costs a heart, and a result of 0 ends the
			// game.
			if (lifeHud.decreaseLifes() == 0)
			{
			    canClick = false;
				Debug.Log("END GAME BAD");
				die(0);
			}	
		}
    }
	
}
