/*
 * Runs a find-the-match round game. putQ picks a requirement index, shows it on the requirement
 * sequence and gives it to one random image. Every other image gets a different index.
 * ImageClicked checks clicks against that index. A correct click hides the other images, slides
 * the correct one to the origin and spawns an effect. When the effect finishes, the game is either
 * won or the images are restored and putQ starts the next round. A wrong click costs a life, a
 * repeat click on the same wrong image is ignored, and running out of lives ends the game.
 */
using UnityEngine;
using EduUtils.Events;
using System;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Sound;

public class FindTheTreasure : MainGameScript
{
    /// <summary>
    /// putQ increments asked before each round, so with 5 the game is won on the effect after the
    /// fifth correct answer: asked goes 1 to 5 and 5 &gt;= 5 ends it.
    /// </summary>
    public int toAsk = 5;
    public LifeHUD lifeHud;
    public AudioClip goodFX, badFX, clickFX;
    public ParticleSystemCleaner goodEffectPrefab;
    public ObjectSequence requirement;
    public ObjectSequence[] images;
    public MultiDimensionalSpriteArray[] imageSequences;
    public bool canClick;

    private int asked, currentRequirementIndex;
    Randomizer rndRequirement, rndImage, rndImageSequence;
    int goodImageIndex, goodImageSequenceIndex;
    List<ObjectSequence> alreadyClicked;
    /// <summary>
    /// Recorded in Start so GoodEffectDone can return every image after the correct one has been
    /// moved to the origin.
    /// </summary>
    private Vector3[] imageInitialPositions;
    
    //SOUND
    [HideInInspector]
    public SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	[HideInInspector]
	public SoundClip clickFXClip;
    

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
		
        imageInitialPositions = new Vector3[images.Length];
		for (int i = 0; i < images.Length; i++)
        {
            images[i].gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += ImageClicked;
            imageInitialPositions[i] = images[i].transform.position;
        }

        rndRequirement = new Randomizer(requirement.children);
        rndImage = new Randomizer(images);
        // The variant randomizer is sized from the children of imageSequences[0][0] only, yet its
        // picks are applied to whichever image is correct.
        rndImageSequence = new Randomizer(imageSequences[0][0].children);

        putQ();
    }

    

    private void ImageClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick )
        {
            // A wrong image already clicked this round does nothing, so it cannot cost a second
            // life.
            if (alreadyClicked.Contains(target))
            {
                return;
            }

            // An image is correct when the child it currently shows equals the requirement index
            // chosen in putQ.
            if (target.CurrentChildIndex == currentRequirementIndex)
            {

                Debug.Log("GOOD CLICK");
				sManager.Play(goodFXClip);
                canClick = false;
                int goodIndex = Array.IndexOf(images, target);
                for (int i = 0; i < images.Length; i++)
                {
                    if (i == goodIndex)
                    {
                        images[goodIndex].transform.DOMove(new Vector3(0, 0, 0), 1).SetEase(Ease.Linear);
                    }
                    else
                    {
                        images[i].gameObject.SetActive(false);
                    }
                }


                ParticleSystemCleaner effect =  Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                // The next step waits for the particle system to report completion, and clicks
                // stay off until putQ turns them back on.
                effect.ParticleSystemDone += GoodEffectDone;
            }
            else
            {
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
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        if (asked >= toAsk)
        {
			Debug.Log("END GAME GOOD");
			die(1);
            return;
        }

        // Images hidden by the correct click are shown again, and all return to their recorded
        // start positions.
        for (int i = 0; i < images.Length; i++)
        {
            if (!images[i].gameObject.activeSelf)
            {

                images[i].gameObject.SetActive(true);
            }
            images[i].transform.position = imageInitialPositions[i];
        }

        putQ();
    }

    private void putQ()
    {
        asked++;
        // A new list clears the wrong-click record for this round.
        alreadyClicked = new List<ObjectSequence>();
        if (!rndRequirement.randomRule.hasNumbersLeft())
        {
            rndRequirement.randomRule.Reset();
        }
        currentRequirementIndex = rndRequirement.getRandom();
        requirement.setCurrentChildIndex(currentRequirementIndex);
        Debug.Log("currentRequirementIndex: " + currentRequirementIndex);

        if (!rndImage.randomRule.hasNumbersLeft())
        {
            rndImage.randomRule.Reset();
        }
        goodImageIndex = rndImage.getRandom();
        images[goodImageIndex].setCurrentChildIndex(currentRequirementIndex);
        Debug.Log("goodImageIndex: " + goodImageIndex);

        if (!rndImageSequence.randomRule.hasNumbersLeft())
        {
            rndImageSequence.randomRule.Reset();
        }
        goodImageSequenceIndex = rndImageSequence.getRandom();
        imageSequences[goodImageIndex][currentRequirementIndex].setCurrentChildIndex(goodImageSequenceIndex);
        Debug.Log("goodImageSequenceIndex: " + goodImageSequenceIndex);


        // Each other image draws a requirement index not yet used this round, so only the chosen
        // image matches. For example, with 4 requirement children and 3 images, the two other
        // images draw from the 3 remaining indexes. The loop needs at least as many requirement
        // children as images.
        int sequenceIndex;
        List<int> requirementIndexes = new List<int>();
        requirementIndexes.Add(currentRequirementIndex);
        for (int i = 0; i < images.Length; i++)
        {
            if (i == goodImageIndex)
            {
                continue;
            }

            do
            {
                sequenceIndex = UnityEngine.Random.Range(0, requirement.children.Length);
            } while (requirementIndexes.Contains(sequenceIndex));

            requirementIndexes.Add(sequenceIndex);

            images[i].setCurrentChildIndex(sequenceIndex);
            // Other images show a random variant of their assigned sequence, drawn with
            // Random.Range rather than the randomizer.
            imageSequences[i][sequenceIndex].setCurrentChildIndex(UnityEngine.Random.Range(0, imageSequences[i][sequenceIndex].children.Length));
        }

        canClick = true;

    }

}
