/*
 * Runs a round-based picture-swap game. Each round shows one grid, moves six of its pictures to
 * side spots and fills their holes with pictures taken from other grids, and the player swaps them
 * back. Start registers the sounds and the send button, and putQ sets up the first round.
 * PictureClicked selects and swaps pictures through the two selected fields. The send handler
 * checks every grid picture against the position recorded for it. A correct grid animates away and
 * leads to NextRound, which restores everything and calls putQ again. A wrong answer costs a life
 * and ends the game at zero. canClick and canSendButtonClick block input during animations and
 * after a wrong send.
 */
using UnityEngine;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.GameUtil;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Sound;

public class SwapPuzzle : MainGameScript
{
    public LifeHUD lifeHud; //life element tracking

    public AudioClip goodFX; //FXs
    public AudioClip badFX;
    public AudioClip clickFX;

    /// <summary>
    /// Read as grids[g][row][col]; each row exposes elements, and putQ takes the column count from
    /// row 0 for every row.
    /// </summary>
    public GridRep[] grids; // the "questions"

    public GameObject sendButton; //the button that send the answer

    public Transform[] goodPicturePositions; //where the good pictures will be placed

    public Transform rightDownCorner; //the "trash" corner

    public float clickAnimTime = 0.5f; // the animation time (used by dotween)

    /// <summary>
    /// Set true by putQ and BadClickAnimDone; cleared while a send is judged and animated.
    /// </summary>
    public bool canClick = false; //if can click or not (animation effects)

    /// <summary>
    /// Cleared after a wrong send and set again only by a completed swap, so the same wrong layout
    /// cannot be sent twice in a row.
    /// </summary>
    public bool canSendButtonClick = true; //if player can send the answer or not
    
    Randomizer rndPicturePosition; //randomize the good pictures spot
    Randomizer rndGrid;//randomize the question's grid
    int goodGridIndex; //the current grid index
    /// <summary>
    /// Checked in putQ so the same picture is not picked twice as a good picture.
    /// </summary>
    List<ObjectSequence> goodPicturesRemoved = new List<ObjectSequence>(); //the actual removed pictures
    List<ObjectSequence> badPictures = new List<ObjectSequence>(); //the current removed bad pictures
    /// <summary>
    /// After any click at most one of these two is set: a click in one group while the other holds
    /// a selection swaps the two instead of selecting.
    /// </summary>
    ObjectSequence sidePictureSelected; //the selected picture (in the side)
    ObjectSequence normalPictureSelected; //the selected picture (in the grid)

    SoundManager sManager; //the managers of the sounds
    SoundClip goodFXClip; //the sound clips used
    SoundClip badFXClip;
    SoundClip clickFXClip;

	void Start ()
	{
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        sendButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(SendButtonClicked);
        // rndGrid supplies the grid for each round, and NextRound ends the game once it has no
        // numbers left. rndPicturePosition supplies indices into goodPicturePositions and is reset
        // each round.
        rndGrid = new Randomizer(grids);
        rndPicturePosition = new Randomizer(goodPicturePositions);
        putQ();
	}

    void SendButtonClicked(GameObject target, MouseEventType type)
    {
        // Only a mouse-up counts, and only while input is open and the layout has changed since
        // the last wrong send.
        if ((type == MouseEventType.UP) && canClick && canSendButtonClick)
        {
            canClick = false;
            bool isGood=true;
            // The outer loop stops at the first mismatch; the break only leaves the inner loop.
            // Positions are compared with Vector3 equality, which works because swaps assign
            // positions directly rather than tweening them.
            for (int ii = 0; ii < grids[goodGridIndex].Length && isGood; ii++)
                for (int jj = 0; jj < grids[goodGridIndex][ii].elements.Length; jj++)
                    if (grids[goodGridIndex][ii][jj].transform.position != grids[goodGridIndex][ii][jj].GetComponent<PictureController>().originalPosition)
                    {
                        isGood = false;
                        break;
                    }
            if (isGood)
            {
                Debug.Log("GRID IS GOOD");
                sManager.Play(goodFXClip);
                for (int ii = 0; ii < grids[goodGridIndex].Length; ii++)
                    for (int jj = 0; jj < grids[goodGridIndex][ii].elements.Length; jj++)
                    {
                        // The whole grid and all bad pictures fly to the corner and shrink.
                        grids[goodGridIndex][ii][jj].transform.DOMove(rightDownCorner.position, clickAnimTime).SetEase(Ease.Linear);
                        grids[goodGridIndex][ii][jj].transform.DOScale(Vector3.zero, clickAnimTime).SetEase(Ease.Linear);
                    }
                foreach (ObjectSequence badPicture in badPictures)
                {
                    badPicture.transform.DOMove(rightDownCorner.position, clickAnimTime).SetEase(Ease.Linear);
                    badPicture.transform.DOScale(Vector3.zero, clickAnimTime).SetEase(Ease.Linear);
                }
                // NextRound waits 0.51 s past the animation time so the tweens have finished
                // first.
                Invoke("NextRound", clickAnimTime + 0.51f);
            }
            else if(!isGood)
            {
                canSendButtonClick = false;
                Debug.Log("GRID IS BAD");
                sManager.Play(badFXClip);
                // When the returned life count is 0, die(0) ends the game and canClick stays
                // false, so no further input is taken.
                if(lifeHud.decreaseLifes()==0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                }
                else
                {
                    // With lives left, every picture shakes. Input reopens through
                    // BadClickAnimDone after clickAnimTime, while sending stays blocked until a
                    // swap is made.
                    for (int ii = 0; ii < grids[goodGridIndex].Length; ii++)
                        for (int jj = 0; jj < grids[goodGridIndex][ii].elements.Length; jj++)
                        {
                            grids[goodGridIndex][ii][jj].transform.DOShakePosition(clickAnimTime).SetEase(Ease.Linear);
                            grids[goodGridIndex][ii][jj].transform.DOShakeRotation(clickAnimTime).SetEase(Ease.Linear);
                            grids[goodGridIndex][ii][jj].transform.DOShakeScale(clickAnimTime).SetEase(Ease.Linear);
                        }
                    foreach (ObjectSequence badPicture in badPictures)
                    {
                        badPicture.transform.DOShakePosition(clickAnimTime).SetEase(Ease.Linear);
                        badPicture.transform.DOShakeRotation(clickAnimTime).SetEase(Ease.Linear);
                        badPicture.transform.DOShakeScale(clickAnimTime).SetEase(Ease.Linear);
                    }
                    Invoke("BadClickAnimDone", clickAnimTime);
                }
            }
        }
    }

    void NextRound()
    {
        // With no grid numbers left, die(1) ends the game instead of setting up another round.
        if (!rndGrid.randomRule.hasNumbersLeft())
        {
            Debug.Log("END GAME GOOD");
            die(1);
            return;
        }
        // The finished grid is hidden and each picture goes back to the position putQ recorded,
        // with scale 1 undoing the shrink from the send animation.
        grids[goodGridIndex].gameObject.SetActive(false);
        for (int ii = 0; ii < grids[goodGridIndex].Length; ii++)
            for (int jj = 0; jj < grids[goodGridIndex][ii].elements.Length; jj++)
            {
                // Removing the handler matters because putQ adds it again if this grid is drawn
                // later; otherwise each click would call PictureClicked twice.
                grids[goodGridIndex][ii][jj].GetOrAddComponent<SequenceMouseEvent>().MouseEvent -= new GenericMouseEvent<ObjectSequence>.MouseDelegate(PictureClicked);
                PictureController pc = grids[goodGridIndex][ii][jj].GetComponent<PictureController>();
                grids[goodGridIndex][ii][jj].transform.position = pc.originalPosition;
                pc.isSidePicture = false;
                pc.isBadPicture = false;
                grids[goodGridIndex][ii][jj].transform.localScale = Vector3.one;
            }
        // Bad pictures return to their own grid's parent and position, and lose the bad and side
        // flags.
        foreach(ObjectSequence badPicture in badPictures)
        {
            badPicture.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent -= new GenericMouseEvent<ObjectSequence>.MouseDelegate(PictureClicked);
            PictureController pc = badPicture.GetComponent<PictureController>();
            badPicture.transform.position = pc.originalPosition;
            badPicture.transform.parent = pc.originalParent;
            pc.isSidePicture = false;
            pc.isBadPicture = false;
            badPicture.transform.localScale = Vector3.one;
            pc.originalParent = null;
        }
        badPictures.Clear();
        // A picture still selected when the grid was sent is let go, back at alpha 1, so it cannot
        // swap with a picture of the next grid.
        foreach (ObjectSequence selected in new[] { sidePictureSelected, normalPictureSelected })
        {
            if (selected != null)
            {
                SpriteRenderer selectedRenderer = selected.CurrentChild.GetComponent<SpriteRenderer>();
                selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 1);
            }
        }
        sidePictureSelected = null;
        normalPictureSelected = null;
        // The side spots are freed so putQ can hand them out again for the next six pictures.
        rndPicturePosition.randomRule.Reset();
        putQ();
    }

    void BadClickAnimDone()
    {
        canClick = true;
    }

    void putQ()
    {
        // goodGridIndex stays fixed until NextRound, and every other method reads the current grid
        // through it.
        goodGridIndex = rndGrid.getRandom();
        grids[goodGridIndex].gameObject.SetActive(true);
        for (int ii = 0; ii < grids[goodGridIndex].Length; ii++)
            for (int jj = 0; jj < grids[goodGridIndex][ii].elements.Length; jj++)
            {
                grids[goodGridIndex][ii][jj].GetOrAddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(PictureClicked);
                PictureController pc = grids[goodGridIndex][ii][jj].GetOrAddComponent<PictureController>();
                // Each picture's position is recorded before any picture is moved, so this is the
                // correct layout the send check compares against.
                pc.originalPosition = grids[goodGridIndex][ii][jj].transform.position;
            }
        int row;
        int col;
        int badRow;
        int badCol;
        int badGridIndex;
        ObjectSequence goodPicture=null;
        ObjectSequence badPicture=null;
        // Six times: pick a good picture not yet moved, pick a bad picture from another grid not
        // yet used, put the bad one in the good one's slot and send the good one to a side spot.
        // The do-while loops end only when an unused choice exists, so at least two grids and
        // enough unused pictures are needed.
        for(int ii=0;ii<6;ii++)
        {
            do
            {
                row = Random.Range(0, grids[goodGridIndex].Length);
                // The column range comes from row 0, so rows are taken to be equally long.
                col = Random.Range(0, grids[goodGridIndex][0].elements.Length);
                goodPicture = grids[goodGridIndex][row][col].GetComponent<ObjectSequence>();
            }
            while (goodPicturesRemoved.Contains(goodPicture));
            goodPicturesRemoved.Add(goodPicture);
            do
            {
                do
                {
                    // Draws again until a grid other than the current one comes up.
                    badGridIndex = Random.Range(0, grids.Length);
                } while (badGridIndex == goodGridIndex);
                badRow = Random.Range(0, grids[badGridIndex].Length);
                badCol = Random.Range(0, grids[badGridIndex][0].elements.Length);
                badPicture = grids[badGridIndex][badRow][badCol].GetComponent<ObjectSequence>();
            } while (badPictures.Contains(badPicture));
            badPictures.Add(badPicture);
            PictureController pc = badPicture.GetComponent<PictureController>();
            pc.isBadPicture = true;
            // The bad picture's own parent and position are stored before it is detached, so
            // NextRound can send it back. With no parent it stays visible in the active grid even
            // while its own grid is inactive.
            pc.originalParent = badPicture.transform.parent;
            pc.originalPosition = badPicture.transform.position;
            badPicture.transform.parent = null;
            badPicture.transform.position = goodPicture.transform.position;
            // The bad picture gets the click handler here because its own grid is not set up this
            // round.
            badPicture.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(PictureClicked);
            int rndPos = rndPicturePosition.getRandom();
            goodPicture.transform.position = goodPicturePositions[rndPos].position;
            // isSidePicture tells PictureClicked which group a picture is in; bad pictures keep it
            // false and act as grid pictures.
            goodPicture.GetComponent<PictureController>().isSidePicture = true;
        }
        canClick = true;
    }

    /// <summary>
    /// Side and grid clicks mirror each other. A first click selects a picture and dims it to alpha
    /// 0.5, and clicking the same picture again deselects it. Clicking a picture in the other group
    /// while one is selected swaps the two and moves the side flag along with them.
    /// </summary>
    void PictureClicked(ObjectSequence target, MouseEventType type)
    {
        if ((type == MouseEventType.UP) && canClick)
        {
            sManager.Play(clickFXClip);
            if (target.gameObject.GetComponent<PictureController>().isSidePicture)
            {
                // A grid picture is waiting: the side picture takes its place and joins the grid,
                // the grid picture moves to the side spot, and the swap reopens sending.
                if (normalPictureSelected != null)
                {
                    Vector3 targetPosition = target.transform.position;
                    target.transform.position = normalPictureSelected.transform.position;
                    target.GetComponent<PictureController>().isSidePicture = false;
                    normalPictureSelected.transform.position = targetPosition;
                    normalPictureSelected.GetComponent<PictureController>().isSidePicture = true;
                    SpriteRenderer selectedRenderer = normalPictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 1);
                    normalPictureSelected = null;
                    canSendButtonClick = true;
                }
                else if (sidePictureSelected == null)
                {
                    sidePictureSelected = target;
                    SpriteRenderer selectedRenderer = sidePictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 0.5f);
                }
                else if (sidePictureSelected == target)
                {
                    SpriteRenderer selectedRenderer = sidePictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 1);
                    sidePictureSelected = null;
                }
                else
                {
                    // Another side picture is chosen: the old one returns to full alpha and the
                    // new one is dimmed in its place.
                    SpriteRenderer selectedRenderer = sidePictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 1);
                    sidePictureSelected = target;
                    SpriteRenderer newSelectedRenderer = sidePictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    newSelectedRenderer.color = new Color(newSelectedRenderer.color.r, newSelectedRenderer.color.g, newSelectedRenderer.color.b, 0.5f);
                }
            }
            else
            {
                if (sidePictureSelected != null)
                {
                    // Mirror of the side case: the clicked grid picture goes to the side spot and
                    // the selected side picture takes its grid slot.
                    Vector3 targetPosition = target.transform.position;
                    target.transform.position = sidePictureSelected.transform.position;
                    target.GetComponent<PictureController>().isSidePicture = true;
                    sidePictureSelected.transform.position = targetPosition;
                    sidePictureSelected.GetComponent<PictureController>().isSidePicture = false;
                    SpriteRenderer selectedRenderer = sidePictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 1);
                    sidePictureSelected = null;
                    canSendButtonClick = true;
                }
                else if (normalPictureSelected == null)
                {
                    normalPictureSelected = target;
                    SpriteRenderer selectedRenderer = normalPictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 0.5f);
                }
                else if (normalPictureSelected == target)
                {
                    SpriteRenderer selectedRenderer = normalPictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 1);
                    normalPictureSelected = null;
                }
                else
                {
                    // Two grid pictures trade places directly, and neither changes group. For
                    // example, if A sits where B belongs and B where A belongs, one swap makes
                    // both match their recorded positions.
                    Vector3 targetPosition = target.transform.position;
                    target.transform.position = normalPictureSelected.transform.position;
                    normalPictureSelected.transform.position = targetPosition;
                    SpriteRenderer selectedRenderer = normalPictureSelected.CurrentChild.GetComponent<SpriteRenderer>();
                    selectedRenderer.color = new Color(selectedRenderer.color.r, selectedRenderer.color.g, selectedRenderer.color.b, 1);
                    normalPictureSelected = null;
                    canSendButtonClick = true;
                }
            }
        }
    }
}
