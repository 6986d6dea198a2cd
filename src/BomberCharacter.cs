/*
 * Shared grid movement, facing and death for characters that stand on BomberPads. Each Move call
 * first checks for a neighbour in PadGrid. Then gotoNewParent accepts only open pads without a
 * bomb and starts the doMove coroutine, which tweens the character and reparents it to the new pad
 * halfway through. Facing is shown by keeping one of four directional Animator objects active.
 * Kill replaces that facing with a fading dead sprite; when the fade ends, DeathAnimComplete is
 * raised and the object is destroyed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections;

public abstract class BomberCharacter : MonoBehaviour
{
    public PadGrid grid;
    public BomberPad currentPosition;
    public Animator frontState;
    public Animator backState;
    public Animator leftState;
    public Animator rightState;

    public GameObject dead;

    public bool isDead;

    /// <summary>
    /// Used as the tween duration in seconds, so a larger value moves more slowly; 1 means one pad
    /// per second.
    /// </summary>
    public float moveSpeed = 1;
    /// <summary>
    /// Cleared while a move tween runs, so no new move can start until the current one finishes.
    /// </summary>
    public bool canMove = true;

    public event UnityAction<BomberCharacter> DeathAnimComplete;

    protected virtual void Start()
    {
        this.frontState.gameObject.SetActive(true);
        this.backState.gameObject.SetActive(false);
        this.leftState.gameObject.SetActive(false);
        this.rightState.gameObject.SetActive(false);
    }

    public bool MoveUp(bool checkFire)
    {
        // Move methods return true only when a move was started, and the facing changes only in
        // that case.
        if (grid.hasAbove(currentPosition) && canMove && !isDead)
        {
            BomberPad parent = grid.getAbove(currentPosition);

            if (gotoNewParent(parent, checkFire))
            {
                this.frontState.gameObject.SetActive(false);
                this.backState.gameObject.SetActive(true);
                this.leftState.gameObject.SetActive(false);
                this.rightState.gameObject.SetActive(false);
                return true;
            }
        }

        return false;
    }

    public bool MoveDown(bool checkFire)
    {
        if (grid.hasBelow(currentPosition) && canMove && !isDead)
        {
            BomberPad parent = grid.getBelow(currentPosition);
            if (gotoNewParent(parent, checkFire))
            {
                this.frontState.gameObject.SetActive(true);
                this.backState.gameObject.SetActive(false);
                this.leftState.gameObject.SetActive(false);
                this.rightState.gameObject.SetActive(false);
                return true;
            }
        }

        return false;
    }

    public bool MoveLeft(bool checkFire)
    {
        if (grid.hasToLeft(currentPosition) && canMove && !isDead)
        {
            BomberPad parent = grid.getToLeft(currentPosition);
            if (gotoNewParent(parent, checkFire))
            {
                this.frontState.gameObject.SetActive(false);
                this.backState.gameObject.SetActive(false);
                this.leftState.gameObject.SetActive(true);
                this.rightState.gameObject.SetActive(false);
                return true;
            }
        }

        return false;
    }

    protected Animator getCurrentState()
    {
        // Returns the first active facing in this order, or null when none is active, as after
        // Kill.
        Animator[] animators = { backState, frontState, leftState, rightState };
        foreach (Animator a in animators)
        {
            if (a.gameObject.activeSelf)
            { return a; }
        }

        return null;
    }

    public bool MoveRight(bool checkFire)
    {
        if (grid.hasToRight(currentPosition) && canMove && !isDead)
        {
            BomberPad parent = grid.getToRight(currentPosition);
            if (gotoNewParent(parent, checkFire))
            {
                this.frontState.gameObject.SetActive(false);
                this.backState.gameObject.SetActive(false);
                this.leftState.gameObject.SetActive(false);
                this.rightState.gameObject.SetActive(true);
                return true;
            }
        }

        return false;
    }

    private bool gotoNewParent(BomberPad newParent, bool checkFire)
    {
        if (newParent.padType == BomberPad.PadType.Open && !newParent.hasBomb())
        {
            // Enemies pass checkFire true and refuse burning pads. The human passes false and may
            // walk into fire, dying when the move ends.
            if (checkFire && newParent.hasFire)
            {
                return false;
            }

            canMove = false;
            StartCoroutine(doMove(newParent));

            return true;
        }

        return false;
    }

    private IEnumerator doMove(BomberPad newParent)
    {
        Tween tween = this.transform.DOMove(newParent.transform.position, moveSpeed).SetEase(Ease.Linear);
        while (tween.IsPlaying())
        {
            yield return new WaitForEndOfFrame();
            // Past 50 percent of the tween the character belongs to the new pad, so getCharacters
            // and fire checks see it there from mid-move.
            if (tween.ElapsedPercentage() > 0.5f && currentPosition != newParent)
            {
                currentPosition = newParent;
                this.transform.parent = newParent.transform;
            }
        }

        canMove = true;

        // Fire on the destination is checked only once the move has ended.
        if (currentPosition.hasFire && !isDead)
        {
            Kill();
        }
    }

    public virtual void Kill()
    {
        if (isDead)
        { return; }
        // Stops the move tween. doMove then leaves its loop and, because isDead is set, skips its
        // own fire check.
        this.transform.DOKill();
        this.isDead = true;
        getCurrentState().gameObject.SetActive(false);
        dead.SetActive(true);
        // Unparenting removes the body from the pad's getCharacters results during the fade.
        this.transform.parent = null;
        // Fades the dead sprite to transparent over 4 seconds before doneDead runs.
        dead.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 4).SetEase(Ease.Linear).OnComplete(doneDead);
    }

    private void doneDead()
    {
        if (DeathAnimComplete != null)
        {
            DeathAnimComplete(this);
        }
        Destroy(this.gameObject);
    }
}
