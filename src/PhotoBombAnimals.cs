/*
 * Runs a photo game. A set of animals is placed at distinct spawn positions, a voice clip names
 * one of them, and the player pans the camera with the mouse and presses the photo button when
 * only that animal can be photobombed and its sprite is visible. Start picks the shown animals,
 * putQ chooses the target and plays its clip, PhotoButtonClicked judges the shot at the press and
 * plays a shutter flash, and DoAfterPhotoStuff applies the result when the flash ends. canClick
 * gates input and camera motion, while canCameraMove pauses panning for cameraWaitTime after any
 * animal moves. A correct shot hides that animal and a wrong one costs a life, with die(1) or
 * die(0) ending the game.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.GameUtil;

using EduUtils.Events;
using EduUtils.Sound;

public class PhotoBombAnimals : MainGameScript
{
    public LifeHUD lifeHud;

    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip photoFX;
    /// <summary>
    /// Looked up later by an animal's position in animals, so the order of entries matters.
    /// </summary>
    public AudioClip[] speechFX;

    public GameObject photoButton;
    public GameObject relistenButton;
    public ObjectSequence[] animals;
    public Transform photoBlitz;
    public Camera mainCamera;
    /// <summary>
    /// cameraMinX and cameraMaxX clamp the x the camera is steered toward.
    /// </summary>
    public float cameraMinX;
    public float cameraWaitTime = 3f;
    /// <summary>
    /// Fraction of the remaining distance covered each frame in Update; for example, 0.015 closes
    /// 1.5% of the gap per frame.
    /// </summary>
    public float cameraMoveSpeed = 0.015f;
    public float cameraMaxX = 19f;
    public int nrOfAnimalsToShow = 6;
    /// <summary>
    /// Four flash panels. Each moves to its ...CoordToMove value and then back to the original
    /// coordinate recorded in Start.
    /// </summary>
    public Transform photoBlitzScaleUp;
    public Transform photoBlitzScaleRight;
    public Transform photoBlitzScaleDown;
    public Transform photoBlitzScaleLeft;
    public float photoBlitzScaleUpYCoordToMove;
    public float photoBlitzScaleDownYCoordToMove;
    public float photoBlitzScaleLeftXCoordToMove;
    public float photoBlitzScaleRightXCoordToMove;
    public float photoBlitzTime = 0.2f;
    public bool canClick;
    public bool canCameraMove = true;

    /// <summary>
    /// rndAnimal draws which animals appear; rndChosenAnimal draws targets as indexes into
    /// chosenAnimals.
    /// </summary>
    Randomizer rndAnimal;
    Randomizer rndChosenAnimal;

    float photoBlitzScaleUpOriginalY;
    float photoBlitzScaleDownOriginalY;
    float photoBlitzScaleLeftOriginalX;
    float photoBlitzScaleRightOriginalX;

    /// <summary>
    /// An index into chosenAnimals, not into animals.
    /// </summary>
    int goodAnimalIndex;

    /// <summary>
    /// Root objects of the shown animals; those already photographed are inactive.
    /// </summary>
    List<GameObject> chosenAnimals;
    Coroutine restartCameraMove;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip photoFXClip;
    SoundClip[] speechFXClip;
    AudibleSound reListenSound;
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        photoFXClip = sManager.addSound(photoFX, "SFX");

        // One voice clip for each speechFX entry, found later by an animal's position in animals.
        speechFXClip = new SoundClip[speechFX.Length];
        for (int i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        photoButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += PhotoButtonClicked;

        photoBlitzScaleUpOriginalY = photoBlitzScaleUp.localPosition.y;
        photoBlitzScaleDownOriginalY = photoBlitzScaleDown.localPosition.y;
        photoBlitzScaleLeftOriginalX = photoBlitzScaleLeft.localPosition.x;
        photoBlitzScaleRightOriginalX = photoBlitzScaleRight.localPosition.x;
        rndAnimal = new Randomizer(animals, false);

        // All animals start hidden; only those picked below are shown again.
        foreach (ObjectSequence animal in animals)
        {
            if (animal.gameObject.activeSelf)
                animal.gameObject.SetActive(false);
        }

        chosenAnimals = new List<GameObject>();
        List<int> spawnPositions = new List<int>();
        for (int i = 0; i < nrOfAnimalsToShow; i++)
        {
            // Drawn without repeats, so nrOfAnimalsToShow must not exceed animals.Length. An animal
            // whose variants all hide at used spawn slots is passed over.
            int index;
            do
            {
                index = rndAnimal.getRandom(false);
            }
            while (Array.TrueForAll(animals[index].children, c => spawnPositions.Contains(c.GetComponent<PhotoBombAnimalController>().spawnPosition)));
            int spawnPosition;
            do
            {
                // A fresh variant is drawn until its spawnPosition is unused, so no two shown
                // animals share a spawn slot.
                int animalSequenceIndex = UnityEngine.Random.Range(0, animals[index].children.Length);
                animals[index].setCurrentChildIndex(animalSequenceIndex);
                PhotoBombAnimalController currAnimalController = animals[index].CurrentChild.GetComponent<PhotoBombAnimalController>();
                // Every variant tried here gets the handler attached, whether or not it is kept.
                currAnimalController.AnimalMoved += AnimalChosenController_AnimalMoved;
                spawnPosition = currAnimalController.spawnPosition;
            }
            while (spawnPositions.Contains(spawnPosition));

            spawnPositions.Add(spawnPosition);
            animals[index].CurrentChild.GetComponent<PhotoBombAnimalController>().UnParentExclamationMark();
            animals[index].gameObject.SetActive(true);
            chosenAnimals.Add(animals[index].gameObject);
        }
        // Built only after all picks, so target indexes line up with chosenAnimals.
        rndChosenAnimal = new Randomizer(chosenAnimals, false);

        putQ();

    }

    /// <summary>
    /// Called when any hooked animal moves. Panning stays off until cameraWaitTime seconds pass
    /// with no further move.
    /// </summary>
    void AnimalChosenController_AnimalMoved()
    {
        canCameraMove = false;
        // Only the wait after the latest move restarts the camera.
        if (restartCameraMove != null)
            StopCoroutine(restartCameraMove);
        restartCameraMove = StartCoroutine(RestartCameraMove(cameraWaitTime));
    }

    System.Collections.IEnumerator RestartCameraMove(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        canCameraMove = true;
    }

    /// <summary>
    /// The verdict is fixed at the press, before the flash. Status 3 means only the target can be
    /// photobombed and some camera renders its sprite; 2 means only the target can but is not
    /// rendered; 1 means only another animal can; 0 means several can; -1 means none can.
    /// </summary>
    void PhotoButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            if (canClick)
            {
                int neededAnimalStatus = -1;
                List<int> peekingAnimalIndexes = new List<int>();
                for (int i = 0; i < chosenAnimals.Count; i++)
                {
                    // Animals already photographed are inactive and skipped.
                    if (!chosenAnimals[i].activeSelf)
                        continue;
                    PhotoBombAnimalController currAnimalController = chosenAnimals[i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<PhotoBombAnimalController>();
                    if (currAnimalController.canBePhotoBombed)
                        peekingAnimalIndexes.Add(i);
                }
                if (peekingAnimalIndexes.Count == 1)
                {
                    if (peekingAnimalIndexes[0] == goodAnimalIndex)
                    {
                        if (chosenAnimals[goodAnimalIndex].GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().isVisible)
                        {
                            neededAnimalStatus = 3;
                        }
                        else
                        {
                            neededAnimalStatus = 2;
                        }
                    }
                    else
                    {
                        neededAnimalStatus = 1;
                    }
                }
                else if (peekingAnimalIndexes.Count == 0)
                {
                    neededAnimalStatus = -1;
                }
                else
                {
                    neededAnimalStatus = 0;
                }

                // canClick false stops panning in Update and blocks further presses until the
                // result is applied. canCameraMove is set so panning resumes then, even if an
                // animal moved recently.
                canClick = false;
                sManager.Play(photoFXClip);
                canCameraMove = true;
                photoBlitzScaleUp.DOLocalMoveY(photoBlitzScaleUpYCoordToMove, photoBlitzTime).SetEase(Ease.Linear);
                photoBlitzScaleDown.DOLocalMoveY(photoBlitzScaleDownYCoordToMove, photoBlitzTime).SetEase(Ease.Linear);
                photoBlitzScaleLeft.DOLocalMoveX(photoBlitzScaleLeftXCoordToMove, photoBlitzTime).SetEase(Ease.Linear);
                photoBlitzScaleRight.DOLocalMoveX(photoBlitzScaleRightXCoordToMove, photoBlitzTime).SetEase(Ease.Linear);
                // Each panel returns to its recorded coordinate once the outward move is done,
                // delayed just past photoBlitzTime. Only the right panel's return calls
                // DoAfterPhotoStuff, about 0.4 s after the press with the default 0.2.
                photoBlitzScaleUp.DOLocalMoveY(photoBlitzScaleUpOriginalY, photoBlitzTime)
                    .SetEase(Ease.Linear)
                    .SetDelay(photoBlitzTime + 0.001f);
                photoBlitzScaleDown.DOLocalMoveY(photoBlitzScaleDownOriginalY, photoBlitzTime)
                    .SetEase(Ease.Linear)
                    .SetDelay(photoBlitzTime + 0.001f);
                photoBlitzScaleLeft.DOLocalMoveX(photoBlitzScaleLeftOriginalX, photoBlitzTime)
                    .SetEase(Ease.Linear)
                    .SetDelay(photoBlitzTime + 0.001f);
                photoBlitzScaleRight.DOLocalMoveX(photoBlitzScaleRightOriginalX, photoBlitzTime)
                    .SetEase(Ease.Linear)
                    .SetDelay(photoBlitzTime + 0.001f)
                    .OnComplete(() => { DoAfterPhotoStuff(neededAnimalStatus, photoBlitzTime + 0.002f); });
            }
        }
    }

    void DoAfterPhotoStuff(int neededAnimalStatus, float waitTime)
    {
        if (neededAnimalStatus == 3)
        {
            Debug.Log("GOOD ANIMAL PHOTOBOMBED");
            sManager.Play(goodFXClip);
            // Hiding the target leaves it out of later shots and peeking checks.
            chosenAnimals[goodAnimalIndex].SetActive(false);
            // The game is won once rndChosenAnimal has no numbers left after this target;
            // otherwise putQ picks the next target.
            if (!rndChosenAnimal.randomRule.hasNumbersLeft())
            {
                Debug.Log("END GAME GOOD");
                die(1);
            }
            else
            {
                putQ();
            }
        }
        else
        {
            //if animal not visible
            if (neededAnimalStatus == 2)
            {
                Debug.Log("ANIMAL NOT VISIBLE");
            }
            else if (neededAnimalStatus == 1)
            {
                Debug.Log("BAD ANIMAL PHOTOBOMBED");
            }
            else if (neededAnimalStatus == 0)
            {
                Debug.Log("MANY ANIMALS ACTIVE AT THE SAME TIME");
            }
            else
            {
                Debug.Log("NO ANIMALS ACTIVE");
            }
            // Every status other than 3 costs a life. Input returns only if lives remain; after
            // die(0), canClick stays false.
            sManager.Play(badFXClip);
            if (lifeHud.decreaseLifes() == 0)
            {
                Debug.Log("END GAME BAD");
                die(0);
            }
            else
            {
                canClick = true;
            }
        }
    }

    /// <summary>
    /// Replays the current target's voice. The sound kept from putQ restarts only if it has
    /// stopped, so a press while it plays does nothing; if none is kept, a new one is played and
    /// stored.
    /// </summary>
    void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            if (canClick)
            {
                if (reListenSound != null)
                {
                    if (!reListenSound.isPlaying)
                    {
                        reListenSound.Play();
                    }
                }
                else
                {
                    reListenSound = sManager.Play(speechFXClip[Array.IndexOf(animals, chosenAnimals[goodAnimalIndex].GetComponent<ObjectSequence>())]);
                }
            }
        }
    }

    /// <summary>
    /// Draws the next target from the shown animals, maps it back to its entry in animals to find
    /// its voice clip, and reopens input.
    /// </summary>
    void putQ()
    {
        goodAnimalIndex = rndChosenAnimal.getRandom(false);
        Debug.Log("Good animal: " + chosenAnimals[goodAnimalIndex].name);
        reListenSound = sManager.Play(speechFXClip[Array.IndexOf(animals, chosenAnimals[goodAnimalIndex].GetComponent<ObjectSequence>())]);
        canClick = true;
    }

    void Update()
    {
        if (!canClick)
        {
            return;
        }
        if (!canCameraMove)
        {
            return;
        }
        // Eases the camera's x toward the mouse's world x, clamped between cameraMinX and
        // cameraMaxX, while keeping y and z. For example, with the camera at 0, the mouse at 30
        // and cameraMaxX at 19, the first frame moves the camera to 0.285.
        Vector3 mouseWorldVector = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 destination = new Vector3(Mathf.Clamp(mouseWorldVector.x, cameraMinX, cameraMaxX), mainCamera.transform.position.y, mainCamera.transform.position.z);
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, destination, cameraMoveSpeed);
    }
}
