/*
 * Plays a series of XPilot levels, turning their sound codes into clips and lives, and their done
 * results into advancing or retrying. On success the next level prefab is created and slid into
 * place while the finished grid slides away. The old level is destroyed, and the new one's events
 * are hooked, only when that slide ends. On failure the same level is rebuilt after levelDelay,
 * unless the game has already ended through die.
 */
using UnityEngine;
using UnityEngine.Events;
using EduUtils.Interface;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;
using DG.Tweening;

public class XPilotLevelManager : MainGameScript
{
    public LifeHUD lifeHud;
    public AudioClip clickFX, goodFX, badFX, bamfFX;
    public XPilot[] levels;
    /// <summary>
    /// Index into levels of the level being played; reaching levels.Length ends the game with
    /// die(1).
    /// </summary>
    public int currentLevelIndex;

    public float levelDelay = 1;

    /// <summary>
    /// lastLevel is kept only for the slide between levels and is destroyed in StartNewLevel.
    /// </summary>
    [ReadOnly]
    public XPilot currentLevel, lastLevel;

    private SoundManager sManager;
    private SoundClip clickFXClip, goodFXClip, badFXClip, bamfFXClip;

    public float gridMoveSpeed = 2;
    [ReadOnly]
    public bool canClick = true;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        bamfFXClip = sManager.addSound(bamfFX, "SFX");

        restartLevel();
    }

    void addNextLevel()
    {
        if (currentLevelIndex >= levels.Length)
        {
            print("End game good!");
            die(1);
        }
        else
        {
            lastLevel = currentLevel;

            currentLevel = Instantiate(levels[currentLevelIndex]);
            currentLevel.gameObject.SetActive(true);

            // The new grid starts at the x of the column where the bomb finished, then slides to
            // the old grid's x over gridMoveSpeed seconds.
            currentLevel.grid.transform.position = new Vector3(lastLevel.grid[0][lastLevel.bombY].transform.position.x, currentLevel.grid.transform.position.y, 0);


            float initialPosX = lastLevel.grid.transform.position.x;
            // The old grid slides left by the distance from column 0 to the bomb's column in the
            // bomb's row. With a column 3 units from column 0, it moves 3 units left.
            float finalPosX = lastLevel.grid.transform.position.x - Vector3.Distance(lastLevel.grid[lastLevel.bombX][0].transform.position, lastLevel.grid[lastLevel.bombX][lastLevel.bombY].transform.position);

            lastLevel.grid.transform.DOMoveX(finalPosX, gridMoveSpeed).SetEase(Ease.Linear);
            currentLevel.grid.transform.DOMoveX(initialPosX, gridMoveSpeed).SetEase(Ease.Linear).OnComplete(StartNewLevel);
        }
    }

    void StartNewLevel()
    {
        if (lastLevel != null)
        {
            lastLevel.XPilotLevelDone -= levelDone;
            lastLevel.DoSound -= DoSound;
            Destroy(lastLevel.gameObject);
        }
        // Events are hooked only after the slide, so the new level's clicks and reports go unheard
        // until it is in place.
        currentLevel.XPilotLevelDone += levelDone;
        currentLevel.DoSound += DoSound;
        canClick = true;
    }

    /// <summary>
    /// Called through Invoke by its name, so renaming it breaks the delayed retry.
    /// </summary>
    void restartLevel()
    {
        if (currentLevelIndex >= levels.Length)
        {
            print("End game good!");
            die(1);
        }
        else
        {
            if (currentLevel != null)
            {
                Destroy(currentLevel.gameObject);
            }

            currentLevel = Instantiate(levels[currentLevelIndex]);
            currentLevel.gameObject.SetActive(true);

            currentLevel.XPilotLevelDone += levelDone;
            currentLevel.DoSound += DoSound;
            canClick = true;
        }
    }

    void levelDone(int result)
    {
        // Blocks input until the next level starts or the level is rebuilt.
        canClick = false;
        if (result > 0) //good
        {
            currentLevelIndex++;
            addNextLevel();
        }
        else if (!gameIsDead)
        {
            // XPilot raises DoSound(0) or DoSound(3) before XPilotLevelDone(0), so a lost last
            // life is handled before this check.
            Invoke("restartLevel", levelDelay);
        }
    }

    /// <summary>
    /// Any code other than 1 and 2 takes a life, and so does 0; an explosion's 3 plays the bamf
    /// clip and removes one life. Reaching zero lives ends the game with die(0).
    /// </summary>
    void DoSound(int soundType)
    {
        // 0 Area fail sfx
        // 1 Area success or goal sfx
        // 2 click/tap sfx

        if (soundType == 1)
        {
            sManager.Play(goodFXClip);
        }
        else if (soundType == 0)
        {
            sManager.Play(badFXClip);
            if (lifeHud.decreaseLifes() == 0)
            {
                canClick = false;
                print("END GAME BAD");
                die(0);
            }
        }
        else if (soundType == 2)
        {
            sManager.Play(clickFXClip);
        }
        //Bomb explosion
        else
        {
            sManager.Play(bamfFXClip);
            if (lifeHud.decreaseLifes() == 0)
            {
                canClick = false;
                print("END GAME BAD");
                die(0);
            }
        }
    }
}
