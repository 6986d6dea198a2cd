/*
 * Runs a letter-grid puzzle: the player switches grid tiles on and off to spell words, then picks
 * the picture whose word matches. putQ, called from Start, picks a grid, hooks GridCellClicked to
 * its tiles and shows a random picture in each book image. Each tile click rescans the grid with
 * GetAllGridWords; when a picture's word is the only active readable spelling, AnimateBookImages
 * pulses the unused pictures and opens them to BookImageClicked. A right pick locks that word's
 * tiles and fades the picture; four right picks end with die(1), and wrong picks cost a life,
 * ending with die(0) at zero.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.GameUtil;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Interface.Navigation;

public class RebusLitere : MainGameScript
{
    #region FIELDS AND INIT

    #region FIELDS AND INIT
    /// <summary>
    /// Even though we name it life hud, this script controls the number of tries for win/lose, 
    /// and is assigned to the last child of the try sequence
    /// </summary>
    public LifeHUD lifeHud;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    public ParticleSystemCleaner goodEffectPrefab;
    /// <summary>
    /// Candidate grids; one is picked per round and indexed as grids[g][row][column], with each row
    /// exposing its tiles through elements.
    /// </summary>
    public GridRep[] grids;
    public ObjectSequence[] bookImages;
    /// <summary>
    /// Indexed first by book image, then by that image's shown child; putQ sets the chosen part's
    /// own child to the current grid index, and its name up to the first underscore is the word the
    /// picture stands for.
    /// </summary>
    public MultiDimensionalSpriteArray[] bookImageParts;
    public Color letterBackgroundColor;
    public Color letterColor;
    /// <summary>
    /// Shortest run of active tiles that GetAllGridWords keeps as a word; with 5, a run of 4 is
    /// ignored.
    /// </summary>
    public int smallestWordLettersCount = 5;
    /// <summary>
    /// Alpha given to a used picture and its background; anything below 1 makes ResetBookImages and
    /// AnimateBookImages leave that picture's scale alone.
    /// </summary>
    public float usedAlphaValue = 0.58f;
    public float bookImagesScaleTime = 0.3f;
    public float bookImagesScaleValue = 0.8f;

    /// <summary>
    /// Set when AnimateBookImages starts and cleared only by a right pick; a later grid click that
    /// stops the animation leaves it set.
    /// </summary>
    private bool canBookImageClick;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    public bool canClick = false;
    private int currentGridIndex;
    private Randomizer rndGrid;
    private Randomizer rndImage;
    /// <summary>
    /// Count of right picks; reaching 4 ends the round.
    /// </summary>
    private int wordsFound;
    /// <summary>
    /// Loop condition of AnimateBookImages; GridCellClicked clears it before each rescan and sets
    /// it when a matching word stands alone.
    /// </summary>
    private bool isWordFormed;
    /// <summary>
    /// Pictures picked wrongly since the last grid click; they are ignored until GridCellClicked or
    /// putQ empties the list, so one grid state costs at most one life per picture.
    /// </summary>
    private List<ObjectSequence> alreadyClicked;

    void Start()
    {
        // Resets the shared sound manager before registering this scene's three effects under the
        // SFX group.
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        for (int i = 0; i < bookImages.Length; i++)
        {
            // GetOrAddComponent keeps one SequenceMouseEvent per picture; BookImageClicked is
            // unhooked from a picture once it is picked rightly.
            bookImages[i].gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += BookImageClicked;
        }

        rndGrid = new Randomizer(grids, false);
        // Indices drawn here are applied to every book image in putQ, so each one needs a child at
        // every index of the first.
        rndImage = new Randomizer(bookImages[0].children, false);
        // putQ needs both randomizers and creates alreadyClicked, which BookImageClicked reads.
        putQ();
    }

    #endregion

    #region EVENT METHODS

    private void BookImageClicked(ObjectSequence target, MouseEventType type)
    {
        // Pictures respond only to mouse-down, while the round runs, after a word has been formed,
        // and only if not already picked wrongly since the last grid change.
        if (type == MouseEventType.DOWN && canClick && canBookImageClick && !alreadyClicked.Contains(target))
        {
            int bookIndex = System.Array.IndexOf(bookImages, target);
            int bookChildIndex = (int)target.CurrentChildIndex;
            // The word is the part name before the first underscore; for example, ABCDE_2 gives
            // ABCDE. It must equal the letters read from the grid.
            string bookWord = bookImageParts[bookIndex][bookChildIndex].CurrentChild.name.Split('_')[0];

            var allGridWords = GetAllGridWords();
            foreach (var word in allGridWords)
            {
                if (word.Key == bookWord)
                {
                    //check if the are no more other words on the screen
                    bool isCorrectClick = true;

                    // Scans every tile outside the matched word; any other tile that is switched
                    // on, readable and not exempted by dontChangeReadProperty means the grid holds
                    // more than the word, so the pick is wrong. The outer condition stops the row
                    // loop after the inner break.
                    for (int j = 0; j < grids[currentGridIndex].Length && isCorrectClick; j++)
                    {
                        for (int i = 0; i < grids[currentGridIndex][j].elements.Length; i++)
                        {
                            if (!word.Value.Contains(new GridPoint(j, i)))
                            {
                                GameObject tile = grids[currentGridIndex][j][i];
                                LetterController letCont = tile.GetComponent<LetterController>();
                                ObjectSequence objSeq = tile.GetComponent<ObjectSequence>();
                                if (objSeq.CurrentChildIndex == 1 && letCont.canBeRead && !letCont.dontChangeReadProperty)
                                {
                                    isCorrectClick = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (!isCorrectClick)
                    {
                        Debug.Log("BAD CLICK");
                        sManager.Play(badFXClip);
                        alreadyClicked.Add(target);

                        // decreaseLifes returns the remaining count; only exactly zero ends the
                        // round with die(0).
                        if (lifeHud.decreaseLifes() == 0)
                        {
                            canClick = false;
                            Debug.Log("END GAME BAD");
                            die(0);
                        }

                        return;
                    }

                    // Runs before the fade below, so the picked picture, still opaque, is stopped
                    // and set back to scale 1 along with the others.
                    ResetBookImages();

                    Debug.Log("GOOD CLICK");
                    sManager.Play(goodFXClip);
                    // Blocks further picks until another grid click forms a word and restarts the
                    // animation.
                    canBookImageClick = false;

                    wordsFound++;

                    // Unhooking the picture means it cannot be picked again, even if its word is
                    // formed later.
                    target.gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= BookImageClicked;
                    SpriteRenderer targetSprite = target.CurrentChild.GetComponent<SpriteRenderer>();

                    // Fades the picture and its background, the first child of its parent, to
                    // usedAlphaValue.
                    targetSprite.color = new Color(targetSprite.color.r, targetSprite.color.g, targetSprite.color.b, usedAlphaValue);
                    SpriteRenderer targetBackgroundSprite = target.transform.parent.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
                    targetBackgroundSprite.color = new Color(targetBackgroundSprite.color.r, targetBackgroundSprite.color.g, targetBackgroundSprite.color.b, usedAlphaValue);

                    // Locks the word's tiles: with canBeRead false, later scans stop at them and
                    // the extra-tile check skips them, so a found word no longer blocks the next
                    // one. Tiles with dontChangeReadProperty stay readable.
                    for (int i = 0; i < word.Key.Length; i++)
                    {
                        GameObject tile = grids[currentGridIndex][word.Value[i].x][word.Value[i].y];
                        LetterController letCont = tile.GetComponent<LetterController>();

                        if (!letCont.dontChangeReadProperty)
                        {
                            letCont.canBeRead = false;
                        }

                        ObjectSequence objSeq = tile.GetComponent<ObjectSequence>();
                        SpriteRenderer gridBackSprite = objSeq.CurrentChild.GetComponent<SpriteRenderer>();
                        gridBackSprite.color = letterBackgroundColor;

                        SpriteRenderer gridTextSprite = objSeq.CurrentChild.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>();
                        gridTextSprite.color = letterColor;
                    }

                    // After the fourth right pick, clicks are shut off, and the round ends only
                    // when the spawned particle effect reports it is done.
                    if (wordsFound >= 4)
                    {
                        canClick = false;
                        Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
                    }

                    return;
                }
            }

            // No formed grid word matches this picture.
            Debug.Log("BAD CLICK");
            sManager.Play(badFXClip);
            alreadyClicked.Add(target);

            if (lifeHud.decreaseLifes() == 0)
            {
                canClick = false;
                Debug.Log("END GAME BAD");
                die(0);
            }
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        Debug.Log("END GAME GOOD");
        die(1);
    }

    #endregion

    #region OTHER METHODS

    /// <summary>
    /// Returns the words spelled on the grid, keyed by spelling with their tile positions. In each
    /// row it takes the first switched-on readable tile at an index where a word of
    /// smallestWordLettersCount could still fit, then reads rightwards until a locked or
    /// switched-off tile; columns are read the same way downwards. Only this first run per line is
    /// considered, so a short run ahead of a longer one hides the longer one.
    /// </summary>
    private Dictionary<string, List<GridPoint>> GetAllGridWords()
    {
        Dictionary<string, List<GridPoint>> allPositions = new Dictionary<string, List<GridPoint>>();

        for(int j = 0; j < grids[currentGridIndex].Length; j++)
        {
            //check lines
            int firstBeginningIndex = -1;
            // Example: 7 tiles and smallestWordLettersCount 5 give start positions 0 to 2; tiles
            // on at 1 to 5 give a start of 1 and a kept 5-letter word, while tiles on only at 3 to
            // 6 give no start at all.
            for (int i = 0; i <= grids[currentGridIndex][j].elements.Length - smallestWordLettersCount; i++)
            {
                GameObject tile = grids[currentGridIndex][j][i];
                ObjectSequence objSeq = tile.GetComponent<ObjectSequence>();
                if (objSeq.CurrentChildIndex == 1 && tile.GetComponent<LetterController>().canBeRead)
                {
                    firstBeginningIndex = i;
                    break;
                }
            }

            if (firstBeginningIndex >= 0)
            {
                List<GridPoint> positions = new List<GridPoint>();
                string wordName = string.Empty;
                for (int i = firstBeginningIndex; i < grids[currentGridIndex][j].elements.Length; i++)
                {
                    GameObject tile = grids[currentGridIndex][j][i];
                    ObjectSequence objSeq = tile.GetComponent<ObjectSequence>();
                    // A tile ends the word if a found word locked it or it is switched off.
                    if (!tile.GetComponent<LetterController>().canBeRead || objSeq.CurrentChildIndex == 0)
                        break;

                    positions.Add(new GridPoint(j, i));
                    // The letter is the name of the shown child of the sequence inside the tile's
                    // shown child; TA and AA are read as T and A.
                    string letter = objSeq.CurrentChild.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>().CurrentChild.name;
                    if (letter == "TA")
                    {
                        letter = "T";
                    }
                    if (letter == "AA")
                    {
                        letter = "A";
                    }
                    wordName += letter;
                }

                if (positions.Count >= smallestWordLettersCount)
                {
                    // A spelling found twice in one scan, for example in two rows, keeps the last
                    // place it was read.
                    allPositions[wordName] = positions;
                }
            }
        }

        // Columns take the first row's length as their count, so every row needs at least that
        // many tiles.
        for (int j = 0; j < grids[currentGridIndex][0].elements.Length; j++)
        {
            //check columns
            int firstBeginningIndex = -1;
            for (int i = 0; i <= grids[currentGridIndex].Length - smallestWordLettersCount; i++)
            {
                GameObject tile = grids[currentGridIndex][i][j];
                ObjectSequence objSeq = tile.GetComponent<ObjectSequence>();
                if (objSeq.CurrentChildIndex == 1 && tile.GetComponent<LetterController>().canBeRead)
                {
                    firstBeginningIndex = i;
                    break;
                }
            }

            if (firstBeginningIndex >= 0)
            {
                List<GridPoint> positions = new List<GridPoint>();
                string wordName = string.Empty;
                for (int i = firstBeginningIndex; i < grids[currentGridIndex].Length; i++)
                {
                    GameObject tile = grids[currentGridIndex][i][j];
                    ObjectSequence objSeq = tile.GetComponent<ObjectSequence>();
                    if (!tile.GetComponent<LetterController>().canBeRead || objSeq.CurrentChildIndex == 0)
                        break;

                    positions.Add(new GridPoint(i, j));
                    string letter = objSeq.CurrentChild.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>().CurrentChild.name;
                    if (letter == "TA")
                    {
                        letter = "T";
                    }
                    if (letter == "AA")
                    {
                        letter = "A";
                    }
                    wordName += letter;
                }

                if (positions.Count >= smallestWordLettersCount)
                {
                    // Columns are scanned after rows, so a column wins over a row with the same
                    // spelling.
                    allPositions[wordName] = positions;
                }
            }
        }

        return allPositions;
    }

    /// <summary>
    /// Sets up the round; canClick stays false until all hooks and pictures are ready.
    /// </summary>
    private void putQ()
    {
        alreadyClicked = new List<ObjectSequence>();

        currentGridIndex = rndGrid.getRandom(false);
        // Only the chosen grid is activated here; the others keep whatever active state they
        // already have.
        grids[currentGridIndex].gameObject.SetActive(true);

        for (int i = 0; i < grids[currentGridIndex].Length; i++)
        {
            for (int j = 0; j < grids[currentGridIndex][i].elements.Length; j++)
            {
                grids[currentGridIndex][i][j].GetOrAddComponent<SequenceMouseEvent>().MouseEvent += GridCellClicked;

                // The tile's letter sequence sits under its first child's first child and an image
                // sequence under its second child's first child; the image is set to the letter's
                // index.
                ObjectSequence objSeqString = grids[currentGridIndex][i][j].transform.GetChild(0).GetChild(0).gameObject.GetComponent<ObjectSequence>();
                ObjectSequence objSeqImages = grids[currentGridIndex][i][j].transform.GetChild(1).GetChild(0).gameObject.GetComponent<ObjectSequence>();

                objSeqImages.setCurrentChildIndex((int)objSeqString.CurrentChildIndex);
            }
        }

        for (int i = 0; i < bookImages.Length; i++)
        {
            int rand = rndImage.getRandom(false);
            bookImages[i].setCurrentChildIndex(rand);
            // The part shown depends on the grid index, so the same picture can name a different
            // word in each grid.
            bookImageParts[i][rand].setCurrentChildIndex(currentGridIndex);
        }

        canClick = true;
    }

    /// <summary>
    /// Toggles the clicked tile, then checks whether any picture's word now stands alone on the
    /// grid.
    /// </summary>
    private void GridCellClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            sManager.Play(clickFXClip);
            // Any grid change makes wrongly picked pictures pickable again.
            alreadyClicked = new List<ObjectSequence>();

            SpriteRenderer targetSprite = target.CurrentChild.GetComponent<SpriteRenderer>();
            // Tiles recolored by a found word are no longer white; the first click on one only
            // turns it and its letter white, then returns without toggling, rescanning or stopping
            // the animation.
            if (targetSprite.color != Color.white)
            {
                targetSprite.color = Color.white;

                SpriteRenderer targetBackgroundSprite = target.CurrentChild.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>();
                targetBackgroundSprite.color = Color.white;

                return;
            }

            // Switches the tile between child 0 and child 1; the scans treat index 1 as on and
            // index 0 as a break.
            int childIndex = target.CurrentChildIndex == 0 ? 1 : 0;
            target.setCurrentChildIndex(childIndex);

            // Stops any running pulse before the rescan; it restarts only if a word is still
            // formed.
            ResetBookImages();
            //TEST IF ONE OF THE GAME CASES IS SATISFIED

            isWordFormed = false;
            var allGridWords = GetAllGridWords();
            // Pictures are tried in order, used ones included, and the first whose word stands
            // alone starts the pulse.
            for (int j = 0; j < bookImages.Length && !isWordFormed; j++)
            {
                int bookChildIndex = (int)bookImages[j].CurrentChildIndex;

                string bookWord = bookImageParts[j][bookChildIndex].CurrentChild.name.Split('_')[0];

                foreach (var word in allGridWords)
                {
                    if (word.Key == bookWord)
                    {
                        //check if the are no more other words on the screen
                        bool isCorrectClick = true;

                        // Same stand-alone check as in BookImageClicked.
                        for (int i = 0; i < grids[currentGridIndex].Length && isCorrectClick; i++)
                        {
                            for (int k = 0; k < grids[currentGridIndex][i].elements.Length; k++)
                            {
                                if (!word.Value.Contains(new GridPoint(i, k)))
                                {
                                    GameObject tile = grids[currentGridIndex][i][k];
                                    LetterController letCont = tile.GetComponent<LetterController>();
                                    ObjectSequence objSeq = tile.GetComponent<ObjectSequence>();
                                    if (objSeq.CurrentChildIndex == 1 && letCont.canBeRead && !letCont.dontChangeReadProperty)
                                    {
                                        isCorrectClick = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (isCorrectClick)
                        {
                            isWordFormed = true;
                            StartCoroutine(AnimateBookImages());
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops every coroutine on this script and kills the tweens on the pictures' parents without
    /// completing them, then puts still-opaque pictures back to scale 1; faded, used pictures keep
    /// their scale.
    /// </summary>
    private void ResetBookImages()
    {
        StopAllCoroutines();
        foreach (var book in bookImages)
        {
            book.transform.parent.DOKill(false);
            SpriteRenderer bookSprite = book.CurrentChild.GetComponent<SpriteRenderer>();
            if (bookSprite.color.a == 1)
                book.transform.parent.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Pulses unused pictures between bookImagesScaleValue and 1 while isWordFormed holds. With 0.8
    /// and 0.3, each picture shrinks to 0.8 over 0.3 seconds, grows back to 1 over the next 0.3,
    /// and so on. It normally ends through StopAllCoroutines in ResetBookImages.
    /// </summary>
    private IEnumerator AnimateBookImages()
    {
        canBookImageClick = true;
        float scaleValue = bookImagesScaleValue;
        while (isWordFormed)
        {
            foreach (var book in bookImages)
            {
                SpriteRenderer bookSprite = book.CurrentChild.GetComponent<SpriteRenderer>();
                if (bookSprite.color.a == 1)
                    book.transform.parent.DOScale(new Vector3(scaleValue, scaleValue, scaleValue), bookImagesScaleTime).SetEase(Ease.Linear);
            }
            // Flips the target; the exact comparison works because scaleValue only ever holds
            // bookImagesScaleValue or 1.
            scaleValue = scaleValue == bookImagesScaleValue ? 1 : bookImagesScaleValue;
            yield return new WaitForSeconds(bookImagesScaleTime);
        }
    }

    #endregion

    #endregion
}
