/*
 * Player character controlled by the keyboard. Arrows or WASD move it, and releasing Space or P
 * drops a bomb, up to maxBombCount at once. Start registers it with the grid so the manager can
 * watch for its death, and Kill reports a lost life to BomberGameManager.
 */
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;

public class HumanBomber : BomberCharacter
{
    private KeyboardEventSystem kBoard;
    public BomberBomb bombPrefab;
    private int bombCount;
	private BomberGameManager mainScript;
    public int maxBombCount = 2;

    protected override void Start()
    {
        base.Start();
        grid.registerHuman(this);
        // Resetting drops handlers left by an earlier human that has since been destroyed, since a
        // new human is spawned after each death.
        KeyboardEventSystem.reset();
        this.kBoard = KeyboardEventSystem.getInstance();
        kBoard.addKey(new KeyCode[5] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Space });
        kBoard.addMap(KeyCode.A, KeyCode.LeftArrow);
        kBoard.addMap(KeyCode.S, KeyCode.DownArrow);
        kBoard.addMap(KeyCode.D, KeyCode.RightArrow);
        kBoard.addMap(KeyCode.W, KeyCode.UpArrow);
        kBoard.addMap(KeyCode.P, KeyCode.Space);
        kBoard.KeyBoardEvent += KBoard_KeyBoardEvent;
        this.mainScript = GameObject.Find("SCRIPT").GetComponent<BomberGameManager>();
    }

    void KBoard_KeyBoardEvent(KeyboardEventType keyboardEventType, KeyCode keyCode)
    {
        if (keyboardEventType == KeyboardEventType.UP)
        {
            // A bomb drops on key release, only on a pad without a bomb and while fewer than
            // maxBombCount bombs are active. For example, with 2 bombs out, a third must wait for
            // BombDone.
            if (keyCode == KeyCode.Space && !this.currentPosition.hasBomb()
                && this.bombCount < this.maxBombCount)
            {
                this.mainScript.sManager.Play(this.mainScript.putBombFXClip);
                BomberBomb bomb = Instantiate(this.bombPrefab);
                bomb.transform.parent = this.currentPosition.transform;
                bomb.transform.localPosition = Vector3.zero;
                bomb.grid = this.grid;
                bomb.currentParent = this.currentPosition;
                bomb.BombDone += Bomb_BombDone;
                bomb.ExplodeSound += Bomb_ExplodeSound;
                this.bombCount++;
            }            
        }
    }

    void Bomb_ExplodeSound()
    {
        this.mainScript.sManager.Play(this.mainScript.explodeFXClip);
    }

    void Bomb_BombDone()
    {
        this.bombCount--;
        // Clamped so the count never goes below zero.
        if (this.bombCount < 0)
            this.bombCount = 0;
    }

    void Update()
    {
        // Held keys are polled each frame in the order down, up, left, right, so only one
        // direction applies. Moves pass checkFire false.
        if (kBoard.isPressed(KeyCode.DownArrow))
        {
            this.MoveDown(false);
        }else
        if (kBoard.isPressed(KeyCode.UpArrow))
        {
            this.MoveUp(false);
        }else
        if (kBoard.isPressed(KeyCode.LeftArrow))
        {
            this.MoveLeft(false);
        }else
        if (kBoard.isPressed(KeyCode.RightArrow))
        {
            this.MoveRight(false);
        }
    }
    
	public override void Kill ()
	{
		this.mainScript.CurrentLevel_DoSound(0);
		base.Kill ();
	}
}
