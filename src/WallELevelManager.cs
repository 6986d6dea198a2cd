/*
 * Starts one WallE level picked at random from levels, plays its sounds and ends the game from its
 * results. The level reports through two events. DoSound codes pick a clip, and codes 0 and 2 also
 * take a life. WallELevelDone wins the game. Losing the last life destroys the level before die(0)
 * is called.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;

public class WallELevelManager : MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip pickUpFX;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip bombFX;

    public WallE[] levels;
    [ReadOnly]
    public WallE currentLevel;
    [ReadOnly]
    public bool canClick = true;

    private SoundManager sManager;
    private SoundClip bombFXClip;
    private SoundClip pickUpFXClip;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        pickUpFXClip = sManager.addSound(pickUpFX, "SFX");
        bombFXClip = sManager.addSound(bombFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        addNextLevel();
    }

    void addNextLevel()
    {
        // Integer Random.Range excludes the upper bound, so any prefab in levels can be picked.
        currentLevel = Instantiate(levels[Random.Range(0, levels.Length)]);
        currentLevel.gameObject.SetActive(true);
        currentLevel.WallELevelDone += levelDone;
        currentLevel.DoSound += DoSound;
        canClick = true;
    }

    void levelDone()
    {
        canClick = false;
        // Finishing the single level wins the game, and no further level is added.
        Destroy(currentLevel.gameObject);
        
        Debug.Log("End game good!");
        die(1);
    }

    public void DoSound(int soundType)
    {
        // Code 1 is a good answer, 0 a wrong one and 2 a bomb. Any other code plays the pickup
        // clip, and WallE sends 3 for pickups.
        if(soundType == 1)
        {
            sManager.Play(goodFXClip);
        }
        else if(soundType == 0)
        {
            sManager.Play(badFXClip);
            if(lifeHUD.decreaseLifes() == 0)
            {
                canClick = false;
                Debug.Log("END GAME BAD");
                // The null check and reset keep a later zero-life report from destroying the level
                // again.
                if(currentLevel != null)
                {
                    Destroy(currentLevel.gameObject);
                    currentLevel = null;
                }
                die(0);
            }
        }
        else if(soundType == 2)
        {
            sManager.Play(bombFXClip);
            if (lifeHUD.decreaseLifes() == 0)
            {
                canClick = false;
                Debug.Log("END GAME BAD");
                if (currentLevel != null)
                {
                    Destroy(currentLevel.gameObject);
                    currentLevel = null;
                }
                die(0);
            }
        }
        else
        {
            sManager.Play(pickUpFXClip);
        }
        
    }

}
