/*
 * Enemy that walks in a straight line until a move fails, then picks a new random direction, and
 * kills any HumanBomber sharing its pad. Start builds parallel delegate arrays for the grid checks
 * and base moves, indexed 0 up, 1 down, 2 left and 3 right, then registers with the grid.
 */
using UnityEngine;
using EduUtils.Common;

public class BomberEnemy : BomberCharacter
{

    private delegate bool HasChildInDirectionDelegate(BomberPad pad);
    private delegate bool MoveDelegate(bool checkFire);

    private HasChildInDirectionDelegate[] directionChecks;
    private MoveDelegate[] directionMove;
	
	private BomberGameManager mainScript;
    
    private int currentDirection = -1;
    
    protected override void Start()
    {
		mainScript = GameObject.Find ("SCRIPT").GetComponent<BomberGameManager>();
		
        this.directionChecks = new HasChildInDirectionDelegate[] { grid.hasAbove, grid.hasBelow, grid.hasToLeft, grid.hasToRight };
        this.directionMove = new MoveDelegate[] { this.MoveUp, this.MoveDown, this.MoveLeft, this.MoveRight };
        chooseDirection();
        base.Start();
        grid.registerEnemy(this);
    }

    private void chooseDirection()
    {
        // Shuffles the four indices and takes the first direction that has a neighbour pad; the
        // result is -1 when there is none.
        int[] randomIndex = { 0, 1, 2, 3 };
        ArrayUtils.randomize(ref randomIndex);
        foreach (int i in randomIndex)
        {
            if (directionChecks[i](currentPosition))
            {
                currentDirection = i;
                return;
            }
        }

        currentDirection = -1;
    }

    void Update()
    {
        if (isDead)
        { return; }
        BomberCharacter[] characters = currentPosition.getCharacters();
        // Runs only when another character shares this pad; any HumanBomber among them is killed.
        if (characters.Length > 1)
        {
            foreach (BomberCharacter c in characters)
            {
                if (c is HumanBomber)
                {
                    c.Kill();
                }
            }
        }

        if (currentDirection != -1)
        {
            if (canMove)
            {
                // A failed move (edge, blocked pad, bomb or fire) stops the walk animation and
                // rerolls the direction.
                if (!directionMove[currentDirection](true))
                {
                    getCurrentState().enabled = false;
                    chooseDirection();
                }
                else
                {
                    getCurrentState().enabled = true;
                }
            }
        }
        else
        {
            chooseDirection();
        }
    }
	
	public override void Kill ()
	{
		// Plays the good sound before the base death.
		this.mainScript.sManager.Play( this.mainScript.goodFXClip );
		base.Kill ();
	}
}
