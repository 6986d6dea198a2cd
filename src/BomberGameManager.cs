/*
 * Runs the level sequence of the bomber game: it loads sound clips, creates levels in order,
 * respawns the human after each death and ends the game through die. Each level reports through
 * PadGrid events. The first enemy registration turns on the win check, and Update moves to the
 * next level once a human stands on a goal pad.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Common;

public class BomberGameManager : MainGameScript
{
	public EduUtils.GameUtil.LifeHUD lifeHUD;
    
    public AudioClip putBombFX;
    public AudioClip explodeFX;
    public AudioClip goodFX;
    public AudioClip badFX;
    
    public PadGrid[] levels;
    public int levelIndex;
    
    [HideInInspector]
    public SoundManager sManager;
    [HideInInspector]
    public SoundClip putBombFXClip;
    [HideInInspector]
    public SoundClip explodeFXClip;
    [HideInInspector]
    public SoundClip goodFXClip;
    [HideInInspector]
    public SoundClip badFXClip;
    
    private PadGrid currentLevel;
    
    private bool checkWin;
	
    void Start()
    {
        SoundManager.reset();
        this.sManager = SoundManager.getInstance();
        this.putBombFXClip = this.sManager.addSound(this.putBombFX, "SFX");
        this.explodeFXClip = this.sManager.addSound(this.explodeFX, "SFX");
        this.goodFXClip = this.sManager.addSound(this.goodFX, "SFX");
        this.badFXClip = this.sManager.addSound(this.badFX, "SFX");
        renderLevel();
    }

    void renderLevel()
    {
        if (this.currentLevel != null)
        {
            Destroy(currentLevel.gameObject);
        }
        // Works on a copy of the prefab; levelIndex must lie within levels, or the indexing
        // throws.
        this.currentLevel = Instantiate(levels[levelIndex]);
        this.currentLevel.gameObject.SetActive(true);
        this.currentLevel.HumanRegistered += CurrentLevel_HumanRegistered;
        this.currentLevel.EnemyRegistered += CurrentLevel_EnemyRegistered;
    }

    /// <summary>
    /// Sound codes: 1 is good; 0 is bad and costs a life; 2 is a bomb placed; any other value is an
    /// explosion and costs a life. Reaching 0 lives ends the game with die(0).
    /// </summary>
    public void CurrentLevel_DoSound(int soundType)
    {
        if (soundType == 1)
        {
            this.sManager.Play(goodFXClip);
        }
        else if (soundType == 0)
        {
			this.sManager.Play(badFXClip);
			
			if (this.lifeHUD.decreaseLifes() == 0)
			{
				Debug.Log("END GAME BAD");
				die(0);
			}
        }
        else if (soundType == 2)
        {
            this.sManager.Play(putBombFXClip);
        }
        else
        {
            this.sManager.Play(explodeFXClip);
			if (this.lifeHUD.decreaseLifes() == 0)
			{
				Debug.Log("END GAME BAD");
				die(0);
			}
        }
    }

    void CurrentLevel_EnemyRegistered(BomberEnemy enemy)
    {
        // Win checks start only after the new level has at least one enemy, and checkWin is
        // cleared again on each level change.
        this.checkWin = true;
    }

    void CurrentLevel_HumanRegistered(HumanBomber human)
    {
        human.DeathAnimComplete += Human_DeathAnimComplete;
    }
    
    void Human_DeathAnimComplete(BomberCharacter human)
    {
        // Unsubscribing lets the respawned human subscribe again through HumanRegistered without
        // leaving an old handler behind.
        human.DeathAnimComplete -= Human_DeathAnimComplete;
        if (!gameIsDead)
        {
            // Respawns by calling Spawn on the pad at [0][0], unless the game has ended.
            currentLevel[0][0].Spawn();
        }
    }
    
    void Update()
    {
        if (currentLevel != null && checkWin && currentLevel.hasGoodChild())
        {
            checkWin = false;
            this.levelIndex++;
            // For example, with 3 levels, leaving index 2 gives 3, which ends the game with
            // die(1).
            if (this.levelIndex < this.levels.Length)
            {
                renderLevel();
            }
            else
            {
                Debug.Log("end game good!");
                die(1);
            }
        }
    }
}
