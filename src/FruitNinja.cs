/*
 * Runs a fruit-slicing game in slowed time. Each round, putQ refills the hearts, picks a target
 * fruit type, plays its spoken name, picks the waves that get bombs and starts SpawnFruits on a
 * repeating timer. Each wave launches target fruits plus decoys or bombs, three objects in all.
 * After toAskSameFruitType waves the timer stops, and either the next round is scheduled or, after
 * toAsk rounds, the game is won. Slicing a wrong fruit or touching a bomb costs a heart, and
 * losing every heart ends the game. Time scale is restored on each ending and in OnDestroy.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class FruitNinja : MainGameScript
{
    /// <summary>
    /// toAskSameFruitType counts waves per round and toAsk counts rounds, so 5 and 5 make 25 waves.
    /// </summary>
    public int toAskSameFruitType = 5, toAsk = 5;
    public int bombsPerRound = 1;
    public float fruitLaunchForceMin = 700, fruitLaunchForceMax = 900;
    public float timeScaleValue = 0.5f;
    /// <summary>
    /// Each round's timer uses the current interval, which is then lowered by the decrease amount
    /// with a floor of 0.01 seconds. For example, 2 and 0.2 give 2, 1.8, 1.6 and so on.
    /// </summary>
    public float spawnFruitsInterval = 2, spawnFruitsIntervalDecreaseAmount = 0.2f;
    public LifeHUD lifeHud;
    public AudioClip goodFX, badFX, bombFX;
    public AudioClip[] speechFX;
    public GameObject relistenButton;
    public ObjectSequence[] lights;
    public GameObject[] fruitPrefabs;
    public GameObject bombPrefab;
    public Transform[] fruitSpawnPositions;
    public bool canClick;

    int asked, numberOfGoodFruits, goodFruitType,sameTypeFruitsCount;
    Randomizer rndLight, rndFruitSpawnPosition, rndNumberOfFruits, rndFruitType, rndBombIndex;
    List<int> bombIndexes;
    float originalTimeScale;
    /// <summary>
    /// Read at Start so putQ can restore the HUD to this count every round.
    /// </summary>
    int lifeHudInitialHeartsCount;

    //SOUND
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip, bombFXClip;
    private SoundClip[] speechFXClip;
    private AudibleSound reListenSound;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        bombFXClip = sManager.addSound(bombFX, "SFX");
        
        speechFXClip = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        // Kept so it can be restored when the game ends and in OnDestroy.
        originalTimeScale = Time.timeScale;
        Time.timeScale = timeScaleValue;
        rndLight = new Randomizer(lights[0].children);
        rndFruitSpawnPosition = new Randomizer(fruitSpawnPositions);
        // Range for the number of target fruits per wave, and SpawnFruits fills the rest of the
        // three-object wave.
        rndNumberOfFruits = new Randomizer(1, 2);
        rndFruitType = new Randomizer(fruitPrefabs);
        // Bomb waves are picked from 0 to toAskSameFruitType - 1 without repeats, so there cannot
        // be more bombs than waves.
        if (bombsPerRound > toAskSameFruitType)
        {
            bombsPerRound = toAskSameFruitType;
        }
       
        // Bomb waves are drawn from this range and compared with sameTypeFruitsCount, which counts
        // waves from 0.
        rndBombIndex = new Randomizer(0, toAskSameFruitType - 1);
        
        // A negative decrease would lengthen the interval every round, so it is clamped to zero.
        if (spawnFruitsIntervalDecreaseAmount < 0f) spawnFruitsIntervalDecreaseAmount = 0f;

        lifeHudInitialHeartsCount = lifeHud._currentLifes;
        
        putQ();
    }

    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && canClick)
        {
            // The stored prompt is replayed only when it is not already playing; otherwise the
            // current fruit's speech clip is started fresh.
            if (reListenSound != null)
            {
                if (!reListenSound.isPlaying)
                {
                    reListenSound.Play();
                }
            }
            else
            {
                reListenSound = sManager.Play(speechFXClip[goodFruitType]);
            }
            
        }
    }

    private void putQ()
    {
        // Incremented before the round starts, so SpawnFruits compares it with toAsk after the
        // round's last wave.
        asked++;
        sameTypeFruitsCount = 0;
       // Hearts lost in the previous round come back, so lives count per round rather than per
       // game.
       foreach (SpriteRenderer heart in lifeHud.hearts)
        {
            if (!heart.enabled)
            {
                heart.enabled = true;
            }
        }
       lifeHud._currentLifes = lifeHudInitialHeartsCount;
        if (!rndLight.randomRule.hasNumbersLeft())
        {
            rndLight.randomRule.Reset();
        }
        int lightIndex = rndLight.getRandom();
        // Every light sequence shows the same randomly chosen child.
        foreach (ObjectSequence o in lights)
        {
            o.setCurrentChildIndex(lightIndex);
        }

        if (!rndFruitType.randomRule.hasNumbersLeft())
        {
            rndFruitType.randomRule.Reset();
        }
        goodFruitType = rndFruitType.getRandom();

        Debug.Log("good fruits type: " + fruitPrefabs[goodFruitType].name);

        // Stored so the relisten button can replay this prompt.
        reListenSound = sManager.Play(speechFXClip[goodFruitType]);

        bombIndexes = new List<int>();
        // Reset every round so bombsPerRound wave indexes can be drawn afresh; the clamp in Start
        // keeps the count within the range.
        rndBombIndex.randomRule.Reset();
        for (int i = 0; i < bombsPerRound; i++)
        {
            bombIndexes.Add(rndBombIndex.getRandom());
        }
        // The first wave fires at once and then every interval; the shortened value only applies
        // to the next round's timer.
        InvokeRepeating("SpawnFruits", 0, spawnFruitsInterval);
        spawnFruitsInterval -= spawnFruitsIntervalDecreaseAmount;
        if (spawnFruitsInterval < 0.01f) spawnFruitsInterval = 0.01f;
        canClick = true;
    }

    private void SpawnFruits()
    {
        if (!rndNumberOfFruits.randomRule.hasNumbersLeft())
        {
            rndNumberOfFruits.randomRule.Reset();
        }
        numberOfGoodFruits = rndNumberOfFruits.getRandom();

        // Target fruits in the same wave get different sequence children.
        List<int> alreadyUsedSequenceIndexes = new List<int>();
        for (int i = 0; i < numberOfGoodFruits; i++)
        {
            if (!rndFruitSpawnPosition.randomRule.hasNumbersLeft())
            {
                rndFruitSpawnPosition.randomRule.Reset();
            }

            GameObject fruit = Instantiate(fruitPrefabs[goodFruitType], fruitSpawnPositions[rndFruitSpawnPosition.getRandom()].position, Quaternion.identity);
            FruitTypeController fruitController = fruit.GetComponent<FruitTypeController>();
            fruitController.FruitSliced += CheckFruitType;
            ObjectSequence fruitSequenceControl = fruit.GetComponent<ObjectSequence>();

            int fruitSequenceIndex;
            do
            {
                fruitSequenceIndex = UnityEngine.Random.Range(0, fruitSequenceControl.children.Length);
            } while (alreadyUsedSequenceIndexes.Contains(fruitSequenceIndex));

            alreadyUsedSequenceIndexes.Add(fruitSequenceIndex);
            fruitSequenceControl.setCurrentChildIndex(fruitSequenceIndex);

            Geom.launchObj(fruit, fruit.transform.position, new Vector3(0, 6, 0), UnityEngine.Random.Range(fruitLaunchForceMin, fruitLaunchForceMax));
        }

        //isolate the fruit type that has to be spawn as the other
        List<int> otherFruitIndexes = new List<int>();
        // Decoy types are grouped by index: 0 with 1, 2 with 3, and 4, 5 and 6 together. Any type
        // not from 0 to 5 falls to the last branch and uses 4 and 5.
        if (goodFruitType == 0)
        {
            otherFruitIndexes.Add(1);
        }
        else if (goodFruitType == 1)
        {
            otherFruitIndexes.Add(0);
        }
        else if (goodFruitType == 2)
        {
            otherFruitIndexes.Add(3);
        }
        else if (goodFruitType == 3)
        {
            otherFruitIndexes.Add(2);
        }
        else if (goodFruitType == 4)
        {
            otherFruitIndexes.Add(5);
            otherFruitIndexes.Add(6);
        }
        else if (goodFruitType == 5)
        {
            otherFruitIndexes.Add(4);
            otherFruitIndexes.Add(6);
        }
        else
        {
            otherFruitIndexes.Add(4);
            otherFruitIndexes.Add(5);
        }
        

        int fruitPrefabsIndex;
        // Each wave totals three objects, so 2 target fruits leave room for one decoy or bomb.
        int fruitsToSpawn = 3 - numberOfGoodFruits;

        int listIndex;
        int fruitSequenceChildIndex;
        List<int> fruitsAlreadySpawnedChildIndex = new List<int>();
        
        for (int i = 0; i < fruitsToSpawn; i++)
        {
            if (!rndFruitSpawnPosition.randomRule.hasNumbersLeft())
            {
                rndFruitSpawnPosition.randomRule.Reset();
            }
            GameObject fruit;
            // The check does not change inside the loop, so in a bomb wave every non-target slot
            // is a bomb. For example, 1 target fruit means two bombs.
            if (bombIndexes.Contains(sameTypeFruitsCount))
            {
                fruit = Instantiate(bombPrefab, fruitSpawnPositions[rndFruitSpawnPosition.getRandom()].position, Quaternion.identity);
                fruit.GetComponent<BombController>().BombControllerTakeLife += BombExplodedTakeLife;
            }
            else
            {
                listIndex = UnityEngine.Random.Range(0, otherFruitIndexes.Count);
                fruitPrefabsIndex = otherFruitIndexes[listIndex];
                
                fruit = Instantiate(fruitPrefabs[fruitPrefabsIndex], fruitSpawnPositions[rndFruitSpawnPosition.getRandom()].position, Quaternion.identity);
                FruitTypeController fruitController = fruit.GetComponent<FruitTypeController>();
                fruitController.FruitSliced += CheckFruitType;
                ObjectSequence fruitSequenceControl = fruit.GetComponent<ObjectSequence>();

                // Decoys in one wave get different sequence children, which needs at least as many
                // children as decoys.
                do
                {
                    fruitSequenceChildIndex = UnityEngine.Random.Range(0, fruitSequenceControl.children.Length);
                } while (fruitsAlreadySpawnedChildIndex.Contains(fruitSequenceChildIndex));

                fruitsAlreadySpawnedChildIndex.Add(fruitSequenceChildIndex);
                fruitSequenceControl.setCurrentChildIndex(fruitSequenceChildIndex);
            }
            Geom.launchObj(fruit, fruit.transform.position, new Vector3(0, 6, 0), UnityEngine.Random.Range(fruitLaunchForceMin, fruitLaunchForceMax));
        }

        // Counts finished waves, and reaching toAskSameFruitType stops the repeating spawn.
        sameTypeFruitsCount++;
        if (sameTypeFruitsCount >= toAskSameFruitType)
        {
            CancelInvoke();
            if (asked >= toAsk)
            {
                canClick = false;
                Debug.Log("END GAME GOOD");
                Time.timeScale = originalTimeScale;
                die(1);
            }
            else
            {

                // The next round waits for the interval that putQ already reduced.
                Invoke("putQ", spawnFruitsInterval);
            }

        }
    }

    private void BombExplodedTakeLife()
    {
        Debug.Log("BOMB EXPLODED");
		sManager.Play(bombFXClip);
		
        // A result of 0 ends the game, and CancelInvoke drops both the repeating spawn and any
        // scheduled putQ.
        if (lifeHud.decreaseLifes() == 0)
        {
            canClick = false;
            CancelInvoke();
            Debug.Log("END GAME BAD");
			Time.timeScale = originalTimeScale;
			die(0);
        }
    }

    void CheckFruitType(string slicedFruitName)
    {
        // A sliced name counts as good when it contains the target prefab's name as a substring.
        if (slicedFruitName.Contains(fruitPrefabs[goodFruitType].name))
        {
            Debug.Log("GOOD FRUIT SLICED");
			sManager.Play(goodFXClip);
		}
        else
        {
            Debug.Log("BAD FRUIT SLICED");
			sManager.Play(badFXClip);
			if (lifeHud.decreaseLifes() == 0)
			{
			    canClick = false;
			    CancelInvoke();
				Debug.Log("END GAME BAD");
				Time.timeScale = originalTimeScale;
				die(0);
			}
        }
    }

    private void OnDestroy()
    {
        // Restores time scale even when the scene is left mid-game.
        Time.timeScale = originalTimeScale;
    }

    

}
