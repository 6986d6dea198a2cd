/*
 * Runs one grid level, where each command pairs a chosen number with a chosen arrow to move a bomb
 * across a grid of cells. Start wires the click and trigger handlers, shuffles where the arrow
 * choices sit on screen, and reads the bomb's starting row and column from its parent cell's name.
 * Once both halves of the current command slot are filled, MoveBomb updates the indices and tweens
 * the bomb to the target cell or off the grid. Cells crossed on the way are tinted, or they blow
 * the bomb up if they are neither empty nor the finish. BombMoveDone then decides between
 * finishing, exploding and moving on to the next slot. Every outcome is reported through
 * XPilotLevelDone, with 1 for success and 0 for failure.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using DG.Tweening;
using UnityEngine.Events;
using System;

public class XPilot : MonoBehaviour
{
    /// <summary>
    /// Raised with 1 when the finish is reached, and with 0 after an explosion, after leaving the
    /// grid, or when the commands run out.
    /// </summary>
    public event UnityAction<int> XPilotLevelDone;

    /// <summary>
    /// Codes sent: 0 for leaving the grid or running out of commands, 1 for the finish, 2 for a
    /// click, 3 for an explosion.
    /// </summary>
    public event UnityAction<int> DoSound;

    public ParticleSystemCleaner bombEffectPrefab;

    /// <summary>
    /// The first two arrays are the choices. The last two are parallel command slots indexed by
    /// currentCommandCount. commandArrows.Length sets how many commands a level allows, so
    /// commandNumbers must be at least that long.
    /// </summary>
    public ObjectSequence[] numbersToClick, arrowsToClick, commandNumbers, commandArrows;
    public Transform bomb;

    public float timeCalcSpeed = 0.1f;

    public GridRep grid;
    /// <summary>
    /// World coordinates for off-grid tweens: top and down are used as y targets, right and left as
    /// x targets.
    /// </summary>
    public float outOfGridTop = 10, outOfGridRight = 10, outOfGridDown = -10, outOfGridLeft = -10;
    /// <summary>
    /// Child indices of a cell's ObjectSequence that mark the finish and an empty cell; any other
    /// index counts as a hit.
    /// </summary>
    public uint finishSequenceIndex = 7;
    public Color usedCellColor;
    public uint emptySequenceIndex;

    public bool canClick = false;
    /// <summary>
    /// Slot being filled. It advances only after a move ends on an empty cell.
    /// </summary>
    private int currentCommandCount = 0;

    /// <summary>
    /// bombX is the row, the first grid index, and bombY is the column; the level manager reads
    /// both after a success.
    /// </summary>
    [ReadOnly]
    public int bombX, bombY;
    private TimeCalculator timeCalc;

    void Start()
    {
        foreach (ObjectSequence number in numbersToClick)
        {
            number.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += NumberClicked;
        }
        foreach (ObjectSequence arrow in arrowsToClick)
        {
            arrow.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += ArrowClicked;
        }
        bomb.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += BombTriggerEntered;

        //Random shuffle the arrows
        System.Random rnd = new System.Random();
        // Fisher–Yates shuffle over positions only: the array order stays the same, so an arrow's
        // index no longer matches where it appears. With 4 arrows, the first pass picks k from 0
        // to 3 and swaps with index 3.
        int n = arrowsToClick.Length;
        while (n > 1)
        {
            int k = (rnd.Next(0, n) % n);
            n--;
            Vector3 tempPos = arrowsToClick[n].transform.position;
            arrowsToClick[n].transform.position = arrowsToClick[k].transform.position;
            arrowsToClick[k].transform.position = tempPos;
        }

        //Get start bomb indexes
        string[] cellName = bomb.parent.name.Split('_');
        // The parent cell's name must split on underscores into at least three parts, with row and
        // column second and third, so "x_2_5" gives row 2 and column 5.
        bombX = int.Parse(cellName[1]);
        bombY = int.Parse(cellName[2]);

        // Shared by both kinds of move, so tween duration follows the distance travelled.
        timeCalc = new TimeCalculator(1, timeCalcSpeed);

        // Enables choosing for the first command.
        putQ();
    }

    void BombTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Fires for each cell the bomb's trigger touches while moving, so an obstacle between
        // start and target ends the move early.
        ObjectSequence cell = other.gameObject.GetComponent<ObjectSequence>();
        if (cell != null)
        {
            if (cell.CurrentChildIndex != emptySequenceIndex && cell.CurrentChildIndex != finishSequenceIndex)
            {
                // Killing the tween without completing it keeps BombMoveDone from running. The
                // failure is then reported from BombEffectDone once the particles finish.
                bomb.DOKill();

                print("LAND HIT");

                if (DoSound != null)
                    DoSound(3);

                bomb.gameObject.SetActive(false);
                Instantiate(bombEffectPrefab, bomb.position, Quaternion.identity).ParticleSystemDone += BombEffectDone;
            }
            else //hit a blank grid
            {
                // Empty cells and the finish cell that are crossed get tinted, which leaves a
                // visible path.
                cell.CurrentChild.GetComponent<SpriteRenderer>().color = usedCellColor;
            }
        }
    }

    void ArrowClicked(ObjectSequence target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.DOWN)
        {
            if (canClick)
            {
                // The clicked choice is drawn at half alpha as a selection mark, and every other
                // choice is restored to full alpha, so only one looks selected.
                int chosenSpriteIndex = Array.IndexOf(arrowsToClick, target);
                if (DoSound != null)
                    DoSound(2);

                for (int i = 0; i < arrowsToClick.Length; i++)
                {
                    if (i == chosenSpriteIndex)
                        continue;
                    SpriteRenderer noClickArrow = arrowsToClick[i].CurrentChild.GetComponent<SpriteRenderer>();
                    if (noClickArrow.color.a != 1)
                    {
                        noClickArrow.color = new Color(noClickArrow.color.r, noClickArrow.color.g, noClickArrow.color.b, 1);
                    }
                }
                SpriteRenderer clickedArrow = target.CurrentChild.GetComponent<SpriteRenderer>();
                clickedArrow.color = new Color(clickedArrow.color.r, clickedArrow.color.g, clickedArrow.color.b, 0.5f);


                // The slot takes the clicked arrow's child index and shows the same arrow;
                // MoveBomb later reads the slot's child name, not the clicked object.
                commandArrows[currentCommandCount].setCurrentChildIndex((int)target.CurrentChildIndex);
                commandArrows[currentCommandCount].gameObject.SetActive(true);

                // The move starts only when both halves of the slot are set, in either order.
                // Clearing canClick blocks further picks during the tween.
                if (commandNumbers[currentCommandCount].gameObject.activeSelf)
                {
                    canClick = false;
                    MoveBomb();
                }
            }
        }
    }

    void NumberClicked(ObjectSequence target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.DOWN)
        {
            if (canClick)
            {
                int chosenSpriteIndex = Array.IndexOf(numbersToClick, target);
                if (DoSound != null)
                    DoSound(2);

                for (int i = 0; i < numbersToClick.Length; i++)
                {
                    if (i == chosenSpriteIndex)
                        continue;
                    SpriteRenderer noClicknumber = numbersToClick[i].CurrentChild.GetComponent<SpriteRenderer>();
                    if (noClicknumber.color.a != 1)
                    {
                        noClicknumber.color = new Color(noClicknumber.color.r, noClicknumber.color.g, noClicknumber.color.b, 1);
                    }
                }
                SpriteRenderer clickednumber = target.CurrentChild.GetComponent<SpriteRenderer>();
                clickednumber.color = new Color(clickednumber.color.r, clickednumber.color.g, clickednumber.color.b, 0.5f);

                // Mirrors the arrow handler: fills the number half of the slot and moves once the
                // arrow half is already shown.
                commandNumbers[currentCommandCount].setCurrentChildIndex((int)target.CurrentChildIndex);
                commandNumbers[currentCommandCount].gameObject.SetActive(true);

                if (commandArrows[currentCommandCount].gameObject.activeSelf)
                {
                    canClick = false;
                    MoveBomb();
                }
            }
        }
    }

    void MoveBomb()
    {
        // The slot arrow's child name carries the move: part 0 is a step multiplier and part 2 the
        // direction. The distance is (number child index + 1) × multiplier, so index 2 with
        // multiplier 2 moves 6 cells.
        string[] commandName = commandArrows[currentCommandCount].CurrentChild.name.Split('_');
        int stepMultiplier = int.Parse(commandName[0]);
        string orientation = commandName[2];

        switch (orientation)
        {
            case "up":
                // Up lowers the row index. The index is changed before the bounds check, so a move
                // off the top leaves a negative row in bombX.
                bombX -= ((int)commandNumbers[currentCommandCount].CurrentChildIndex + 1) * stepMultiplier;
                if (bombX >= 0)
                {
                    GoodMoveBomb();
                }
                else
                {
                    BadMoveBomb(bomb.position.x, outOfGridTop);
                }
                break;
            case "right":
                bombY += ((int)commandNumbers[currentCommandCount].CurrentChildIndex + 1) * stepMultiplier;
                // The right bound uses the length of the current row, so rows may differ in
                // length.
                if (bombY < grid[bombX].elements.Length)
                {
                    GoodMoveBomb();
                }
                else
                {
                    BadMoveBomb(outOfGridRight, bomb.position.y);
                }
                break;
            case "down":
                bombX += ((int)commandNumbers[currentCommandCount].CurrentChildIndex + 1) * stepMultiplier;
                if (bombX < grid.Length)
                {
                    GoodMoveBomb();
                }
                else
                {
                    BadMoveBomb(bomb.position.x, outOfGridDown);
                }
                break;
            case "left":
                bombY -= ((int)commandNumbers[currentCommandCount].CurrentChildIndex + 1) * stepMultiplier;
                if (bombY >= 0)
                {
                    GoodMoveBomb();
                }
                else
                {
                    BadMoveBomb(outOfGridLeft, bomb.position.y);
                }
                break;
            default:
                break;
        }
    }

    void GoodMoveBomb()
    {
        // Reparenting first and then tweening the local position to zero lands the bomb on the
        // cell's centre, even if the grid itself moves.
        bomb.parent = grid[bombX][bombY].transform;
        float moveTime = timeCalc.calcTime(bomb.position, grid[bombX][bombY].transform.position);
        bomb.DOLocalMove(Vector3.zero, moveTime).SetEase(Ease.Linear).OnComplete(BombMoveDone);
    }

    void BadMoveBomb(float outOfGridX, float outOfGridY)
    {
        // Detached so DOMove works in world space toward the off-grid point; one axis keeps the
        // bomb's current coordinate.
        bomb.parent = null;
        Vector3 finalBadMovePosition = new Vector3(outOfGridX, outOfGridY, 0);
        float moveTime = timeCalc.calcTime(bomb.position, finalBadMovePosition);
        bomb.DOMove(finalBadMovePosition, moveTime).SetEase(Ease.Linear).OnComplete(BombIsOutOfGrid);
    }

    void BombMoveDone()
    {
        // All choices return to full alpha before the next command.
        for (int i = 0; i < arrowsToClick.Length; i++)
        {
            SpriteRenderer clickArrow = arrowsToClick[i].CurrentChild.GetComponent<SpriteRenderer>();
            if (clickArrow.color.a != 1)
            {
                clickArrow.color = new Color(clickArrow.color.r, clickArrow.color.g, clickArrow.color.b, 1);
            }
        }
        for (int i = 0; i < numbersToClick.Length; i++)
        {
            SpriteRenderer clickNumber = numbersToClick[i].CurrentChild.GetComponent<SpriteRenderer>();
            if (clickNumber.color.a != 1)
            {
                clickNumber.color = new Color(clickNumber.color.r, clickNumber.color.g, clickNumber.color.b, 1);
            }
        }

        // The final cell's state decides the result: the finish ends the level as a success, any
        // non-empty cell explodes, and an empty cell moves to the next slot.
        uint newPosIndex = grid[bombX][bombY].GetComponent<ObjectSequence>().CurrentChildIndex;
        if (newPosIndex == finishSequenceIndex)
        {
            print("FOUND FINISH");
            if (DoSound != null)
                DoSound(1);
            InstantiateNextLevel();
        }
        else if (newPosIndex != emptySequenceIndex)
        {
            print("LAND HIT");
            if (DoSound != null)
                DoSound(3);

            bomb.gameObject.SetActive(false);
            Instantiate(bombEffectPrefab, bomb.position, Quaternion.identity).ParticleSystemDone += BombEffectDone;
        }
        else
        {
            // Once every arrow slot is used without reaching the finish, the level fails with code
            // 0.
            currentCommandCount++;
            if (currentCommandCount >= commandArrows.Length)
            {
                print("RAN OUT OF MOVES");
                if (DoSound != null)
                    DoSound(0);

                foreach (ObjectSequence number in commandNumbers)
                {
                    try
                    {
                        number.gameObject.SetActive(false);
                    }
                    catch { }
                }
                foreach (ObjectSequence arrow in commandArrows)
                {
                    try
                    {
                        arrow.gameObject.SetActive(false);
                    }
                    catch { }
                }

                //end game
                if (XPilotLevelDone != null)
                    XPilotLevelDone(0);
            }
            else
                putQ();
        }
    }

    /// <summary>
    /// Handles success. It hides the slots, unhooks the handlers, and turns off the bomb's and
    /// every cell's colliders, so moving this grid afterwards cannot set off the bomb's trigger. It
    /// then hides the arrow choices and reports 1.
    /// </summary>
    void InstantiateNextLevel()
    {
        foreach (ObjectSequence number in commandNumbers)
        {
            try
            {
                number.gameObject.SetActive(false);
            }
            catch { }
        }
        foreach (ObjectSequence arrow in commandArrows)
        {
            try
            {
                arrow.gameObject.SetActive(false);
            }
            catch { }
        }

        foreach (ObjectSequence number in numbersToClick)
        {
            number.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent -= NumberClicked;
        }
        foreach (ObjectSequence arrow in arrowsToClick)
        {
            arrow.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent -= ArrowClicked;
        }
        bomb.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered -= BombTriggerEntered;


        //Disable colliders
        try
        {
            bomb.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        catch { }

        try
        {
            bomb.gameObject.GetComponent<Rigidbody2D>().simulated = false;
        }
        catch { }

        for (int i = 0; i < grid.Length; i++)
        {
            for (int j = 0; j < grid[i].elements.Length; j++)
            {
                try
                {
                    grid[i][j].GetComponent<BoxCollider2D>().enabled = false;
                }
                catch { }
            }
        }

        foreach (ObjectSequence arrow in arrowsToClick)
        {
            arrow.gameObject.SetActive(false);
        }
        if (XPilotLevelDone != null)
            XPilotLevelDone(1);
    }

    /// <summary>
    /// Called when the explosion effect ends, so the failure report, and with it the manager's
    /// restart, waits for the particles.
    /// </summary>
    void BombEffectDone(ParticleSystemEvent target)
    {
        foreach (ObjectSequence number in commandNumbers)
        {
            try
            {
                number.gameObject.SetActive(false);
            }
            catch { }
        }
        foreach (ObjectSequence arrow in commandArrows)
        {
            try
            {
                arrow.gameObject.SetActive(false);
            }
            catch { }
        }
        if (XPilotLevelDone != null)
            XPilotLevelDone(0);
    }

    void BombIsOutOfGrid()
    {
        print("BOMB OUT OF GRID");
        if (DoSound != null)
            DoSound(0);

        foreach (ObjectSequence number in commandNumbers)
        {
            try
            {
                number.gameObject.SetActive(false);
            }
            catch { }
        }
        foreach (ObjectSequence arrow in commandArrows)
        {
            try
            {
                arrow.gameObject.SetActive(false);
            }
            catch { }
        }

        // Puts the detached bomb back under the grid, since BadMoveBomb had cleared its parent.
        bomb.parent = grid[0][0].transform;
        if (XPilotLevelDone != null)
            XPilotLevelDone(0);
    }

    /// <summary>
    /// Only re-enables choosing. It is called at start and after each move that ends on an empty
    /// cell.
    /// </summary>
    void putQ()
    {
        canClick = true;
    }
}
