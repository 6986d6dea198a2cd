/*
 * Runs a question round where the player builds a three-digit answer by clicking numbered ports.
 * Start picks one of two boards at random, loads its digits into the ports and asks the first
 * question; each click appends the port's digit to the current display and closes that port. Once
 * the display holds three digits, the answer is checked after the door closes: a match moves on to
 * the next question and display, a miss costs a life and then resets the same question. Running
 * past the last question sets gameEndedGood, which moveResult checks to end the game.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using System.Collections.Generic;


public class RocketCoordinateGame : MainGameScript
{
    public LifeHUD lifeHud;

    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    public AudioClip[] speechFX;

    public GameObject relistenButton;

    public GameObject[] resultObjects;
    public int[] resultNumbers;
    public string[] debugTexts;

    public CoordinateBoard[] boards;

    public NumberPort[] ports;

    public NumberDisplay[] dispalys;

    CoordinateBoard currentBoard;
    NumberDisplay currentDisplay;

    int qIndex;

    public bool canClick = true;
    bool gameEndedGood;

    List<NumberPort> closedPorts = new List<NumberPort>();

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip clickFXClip;

    SoundClip[] speechFXClip;

    AudibleSound reListenSound;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        speechFXClip = new SoundClip[speechFX.Length];

        // Voice clips are indexed by qTypes value minus one, so qTypes entries are 1-based.
        for (int i = 0; i < speechFX.Length; i++)
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");


        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        currentBoard = Random.Range(0f,1f) < 0.5f ?  boards[0] : boards[1];
        Debug.Log(currentBoard.boardName);

        for (int i = 0; i < ports.Length; i++)
        {
            // Port i shows the board's digit i, so the board needs at least as many numbers as
            // there are ports.
            ports[i].setNumber(currentBoard.numbers[i]);
            ports[i].openDoor();
            ports[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += portClick;
        }


        putQ();

    }

    void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            // Repeats the current question's voice, without restarting it while it is still
            // playing.
            if (reListenSound != null)
            {
                if (!reListenSound.isPlaying)
                    reListenSound.Play();
            }
            else
                reListenSound = sManager.Play(speechFXClip[currentBoard.qTypes[qIndex] - 1]);
        }
    }

    void portClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {

            NumberPort clickedPort = target.gameObject.GetComponent<NumberPort>();

            if (closedPorts.Contains(clickedPort))
                return;

            // Rejects zero as the first digit; it would leave the display at 0 while closing a
            // port.
            if (currentDisplay.getNumber() == 0 && target.CurrentChildIndex == 0)
                return;

            // Once three digits are in (100 or more), further clicks are ignored until the next
            // question resets the display.
            if (currentDisplay.getNumber() < 100)
            {
                sManager.Play(clickFXClip);

                float waitTime = clickedPort.closeDoor();

				// e.g. display 4 and clicked digit 7 give 47.
				currentDisplay.setNumber((currentDisplay.getNumber () * 10) + (int)target.CurrentChildIndex);


                closedPorts.Add(clickedPort);

                int currentNumber = currentDisplay.getNumber();

                if (currentNumber >= 100)
                    StartCoroutine(DoGoodOrBadAnswerStuff(currentNumber, waitTime));

            }
        }
    }

    IEnumerator DoGoodOrBadAnswerStuff(int currentNumber, float waitTime)
    {

        // Waits for the door to finish closing before judging the answer.
        yield return new WaitForSeconds(waitTime);

        if (currentNumber == currentBoard.answers[qIndex])
        {
            Debug.Log("good answer, do next question");
            sManager.Play(goodFXClip);

            // Started before qIndex advances, so it uses this question's result; putQ runs before
            // its wait ends, letting it see gameEndedGood after the last question.
            StartCoroutine(moveResult(currentDisplay, resultNumbers[qIndex], resultObjects[qIndex]));

            qIndex++;
            currentDisplay.setLight(0);


            putQ();
        }
        else
        {
            Debug.Log("Bad answer!");
            sManager.Play(badFXClip);

            if (lifeHud.decreaseLifes() == 0)
            {
                canClick = false;
                Debug.Log( "END GAME BAD");
                die(0);
            }
            else
            {
                StartCoroutine(blinkBadAnswer());
            }

        }
    }

    IEnumerator moveResult(NumberDisplay display, int number, GameObject result)
    {

        yield return new WaitForSeconds(display.blinkNumber(number, result));

        // Ends the game only once all questions are done and this result number is 1.
        if (gameEndedGood && number == 1)
        {
            Debug.Log("end game good!");
            die(1);
        }
            
    }

    IEnumerator blinkBadAnswer()
    {

        // After eight light toggles (2 seconds), the same question is set up again without
        // replaying its voice.
        yield return new WaitForSeconds(currentDisplay.blinkLight(8));

        putQ(false);
    }

    void putQ(bool sayQuestion = true)
    {

        if (qIndex >= currentBoard.qTypes.Length)
        {
            gameEndedGood = true;
            return;
        }

        if (sayQuestion)
        {

            if (reListenSound != null && reListenSound.isPlaying)
                reListenSound.Stop();

            reListenSound = sManager.Play(speechFXClip[currentBoard.qTypes[qIndex] - 1]);

            Debug.Log(debugTexts[currentBoard.qTypes[qIndex] - 1] + " (" + currentBoard.answers[qIndex] + ")");
        }

        // Reopens every port used for the last answer and empties the list.
        foreach (NumberPort port in closedPorts)
        {
            port.openDoor();
        }

        closedPorts = new List<NumberPort>();

        // Each question uses its own display, indexed by qIndex.
        currentDisplay = dispalys[qIndex];

        currentDisplay.setNumber(0);
        currentDisplay.setLight(1);
    }
}
