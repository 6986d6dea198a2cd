/*
 * Runs a timed two-choice quiz. Each round shows a question picked from question's children and
 * puts the matching child on one of two answers and a different child on the other. clockArrow
 * spins once over startingClockTime seconds as the round timer. Control moves through tween
 * callbacks: Update closes the opening HUD and walks ali in, StartRound unlocks the answers,
 * AnswerClicked either walks ali to the chosen exit and calls NextRound or costs a life, and
 * RanOutOfTime costs a life and calls putQ. canClick gates the HUD-closing tap in Update and
 * canClickAnswer gates the answers and the HUD button; lifeHud reaching zero ends with die(0) and
 * finishing toAsk rounds ends with die(1).
 */
using DG.Tweening;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.GameUtil;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.Sound;
using System;

public class FindTheCaveExit : MainGameScript
{

    public LifeHUD lifeHud;

    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    /// <summary>
    /// Its children are the possible questions; the correct answer shows the child with the same
    /// index.
    /// </summary>
    public ObjectSequence question;
    /// <summary>
    /// Only entries 0 and 1 take part in a round, since the correct slot is drawn as 0 or 1 and the
    /// wrong one is the other.
    /// </summary>
    public ObjectSequence[] answers;
    public GameObject hudButton;
    public Transform hud;
    public Transform clockArrow;
    public Transform ali;
    /// <summary>
    /// Indexed by answer slot; ali walks to the entry that matches the correct answer clicked.
    /// </summary>
    public Transform[] aliMovePositions;
    public float aliArriveYCoord;
    /// <summary>
    /// Target scale for the walk out; AnswerClicked flips the sign of its x so ali faces the chosen
    /// side.
    /// </summary>
    public Vector3 aliMoveScale;
    public float aliMoveSpeed = 2f;
    /// <summary>
    /// Seconds for one full clock turn. NextRound lowers it by clockTimeDecreaseAmount each round,
    /// so with the defaults rounds 1 to 5 get 20, 18, 16, 14 and 12 seconds.
    /// </summary>
    public float startingClockTime = 20f;
    public float clockTimeDecreaseAmount = 2f;
    public float hudMoveSpeed = 0.5f;
    public float hudButtonRotateSpeed = 1f;
    public int toAsk = 5;
    public bool isHudOpen = true;
    /// <summary>
    /// True until the first StartRound. The first round's clock is started there; later rounds
    /// start it in putQ.
    /// </summary>
    bool isGameJustStarted = true;
    public bool canClick;
    public bool canClickAnswer;

    int goodQuestionIndex;
    int goodAnswerIndex;
    int badAnswerIndex;
    Randomizer rndQuestion;
    /// <summary>
    /// Counts rounds begun; Start sets it to 1 for the first round.
    /// </summary>
    int asked;
    /// <summary>
    /// Wrong answers already clicked this round, so clicking them again costs no further life; putQ
    /// replaces the list each round.
    /// </summary>
    List<ObjectSequence> alreadyClicked;
    Vector3 aliOriginalPosition;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip clickFXClip;
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        hudButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += HudButtonClicked;
        hudButton.transform.DORotate(new Vector3(0, 0, -360), hudButtonRotateSpeed, RotateMode.FastBeyond360)
            .SetEase(Ease.Linear)
            .SetLoops(-1);
        foreach (ObjectSequence ans in answers)
        {
            ans.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
        }
        // Stored so NextRound can put ali back at its start for the next round.
        aliOriginalPosition = ali.position;
        // Questions are drawn from question.children, and putQ resets the rule once hasNumbersLeft
        // reports none.
        rndQuestion = new Randomizer(question.children, false);
        asked++;
        // Lets the first tap in Update close the HUD, which leads into the first round.
        canClick = true;
        putQ();
    }

    /// <summary>
    /// Ignored unless the event is a press, answers are unlocked and the target has not been marked
    /// wrong this round.
    /// </summary>
    void AnswerClicked(ObjectSequence target, EduUtils.Events.MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            if (canClickAnswer)
            {
                if (!alreadyClicked.Contains(target))
                {
                    int ansIndex = Array.IndexOf(answers, target);
                    if (ansIndex == goodAnswerIndex)
                    {
                        canClick = false;
                        canClickAnswer = false;
                        // Killing the clock tween stops the round timer, so RanOutOfTime does not
                        // fire while ali walks out.
                        clockArrow.DOKill();
                        Debug.Log("GOOD CLICK");
                        sManager.Play(goodFXClip);
                        answers[badAnswerIndex].gameObject.SetActive(false);
                        // Slot 0 makes ali face with a positive x scale and slot 1 with a negative
                        // one. Both the current scale and the x sign of aliMoveScale are set so
                        // the scale tween keeps one sign throughout.
                        if (goodAnswerIndex == 0)
                        {
                            if (ali.localScale.x != 1)
                            {
                                ali.localScale = new Vector3(1, 1, 1);
                            }
                            if(aliMoveScale.x < 0)
                            {
                                aliMoveScale.x *= -1;
                            }
                        }
                        else
                        {
                            if (ali.localScale.x != -1)
                            {
                                ali.localScale = new Vector3(-1, 1, 1);
                            }
                            if (aliMoveScale.x > 0)
                            {
                                aliMoveScale.x *= -1;
                            }

                        }
                        ali.DOScale(aliMoveScale, aliMoveSpeed).SetEase(Ease.Linear);
                        // NextRound runs only when the walk finishes, and input stays locked until
                        // then.
                        ali.DOMove(aliMovePositions[ansIndex].position, aliMoveSpeed).SetEase(Ease.Linear)
                        .OnComplete(NextRound);
                    }
                    else
                    {
                        Debug.Log("BAD CLICK");
                        sManager.Play(badFXClip);
                        alreadyClicked.Add(target);
                        // decreaseLifes returns the lives left; zero ends the game as a loss.
                        if (lifeHud.decreaseLifes() == 0)
                        {
                            canClick = false;
                            canClickAnswer = false;
                            clockArrow.DOKill();
                            Debug.Log("END GAME BAD");
                            die(0);
                        }
                    }
                }
            }
        }
    }

    void NextRound()
    {
        // With toAsk at 5, Start sets asked to 1 and each later round adds one. The fifth correct
        // answer therefore arrives with asked at 5 and ends the game with die(1).
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD");
            hudButton.transform.DOKill();
            die(1);
            return;
        }
        ali.position = aliOriginalPosition;
        ali.localScale = Vector3.one;
        // The HUD collapses onto its button at once, so the next question starts without it; the
        // HUD button can reopen it.
        isHudOpen = false;
        hud.position = hudButton.transform.position;
        hud.localScale = Vector3.zero;
        startingClockTime -= clockTimeDecreaseAmount;
        clockArrow.rotation = Quaternion.identity;
        // Answers unlock immediately while canClick stays false, so Update's closing path cannot
        // run until the HUD is reopened.
        canClickAnswer = true;
        canClick = false;
        asked++;
        putQ();
    }

    /// <summary>
    /// Reopens the HUD mid-round by growing it from the button to the origin, without stopping the
    /// clock. canClick returns only when the tween ends, so the same press cannot close the HUD in
    /// Update; the next tap closes it and StartRound unlocks the answers again.
    /// </summary>
    void HudButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            if (canClickAnswer)
            {
                canClick = false;
                canClickAnswer = false;
                sManager.Play(clickFXClip);
                hud.DOScale(Vector3.one, hudMoveSpeed).SetEase(Ease.Linear);
                hud.DOMove(Vector3.zero, hudMoveSpeed).SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                canClick = true;
                isHudOpen = true;
            });
            }
        }
    }

    /// <summary>
    /// Prepares a round: it clears the wrong-click list, shows both answers and draws a question.
    /// The question's child goes on a random slot and a different child goes on the other slot.
    /// </summary>
    void putQ()
    {
        alreadyClicked = new List<ObjectSequence>();
        foreach (ObjectSequence ans in answers)
        {
            if (!ans.gameObject.activeSelf)
                ans.gameObject.SetActive(true);
        }
        if (!rndQuestion.randomRule.hasNumbersLeft())
        {
            rndQuestion.randomRule.Reset();
        }
        goodQuestionIndex = rndQuestion.getRandom(false);
        question.setCurrentChildIndex(goodQuestionIndex);
        Debug.Log("goodQuestionIndex: " + goodQuestionIndex);
        // Picks 0 or 1 as the correct slot; the other slot gets the wrong answer.
        goodAnswerIndex = UnityEngine.Random.Range(0, 2);
        badAnswerIndex = (goodAnswerIndex == 0) ? 1 : 0;
        answers[goodAnswerIndex].setCurrentChildIndex(goodQuestionIndex);
        // The wrong-answer candidates depend on the question index: 1 or 6 draw from 1, 4 and 6; 4
        // draws from 1, 2, 4, 6, 7 and 8; 3 draws from 3 and 5; any other index draws from 0 to 8.
        List<int> candidatesForBad = new List<int>();
        if (goodQuestionIndex == 1 || goodQuestionIndex == 6)
        {
            candidatesForBad.Add(1);
            candidatesForBad.Add(4);
            candidatesForBad.Add(6);
        }
        else if (goodQuestionIndex == 4)
        {
            candidatesForBad.Add(1);
            candidatesForBad.Add(2);
            candidatesForBad.Add(4);
            candidatesForBad.Add(6);
            candidatesForBad.Add(7);
            candidatesForBad.Add(8);
        }
        else if (goodQuestionIndex == 3)
        {
            candidatesForBad.Add(3);
            candidatesForBad.Add(5);
        }
        else
        {
            candidatesForBad.Add(0);
            candidatesForBad.Add(1);
            candidatesForBad.Add(2);
            candidatesForBad.Add(3);
            candidatesForBad.Add(4);
            candidatesForBad.Add(5);
            candidatesForBad.Add(6);
            candidatesForBad.Add(7);
            candidatesForBad.Add(8);
        }
        int candidateBadIndex;
        // Draws again until the pick differs from the question index. Every list holds another
        // value, so the loop ends; for example, question 3 keeps drawing until it gets 5.
        do
        {
            candidateBadIndex = UnityEngine.Random.Range(0, candidatesForBad.Count);
        }
        while (candidatesForBad[candidateBadIndex] == goodQuestionIndex);
        answers[badAnswerIndex].setCurrentChildIndex(candidatesForBad[candidateBadIndex]);
        // After the first round, the timer starts only once ali has moved in; the first round's
        // timer starts in StartRound instead.
        if (!isGameJustStarted)
        {
            ali.DOMoveY(aliArriveYCoord, aliMoveSpeed * 0.5f).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    clockArrow.DORotate(new Vector3(0, 0, -360), startingClockTime, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(RanOutOfTime);
                });
        }
    }

    void RanOutOfTime()
    {
        canClick = false;
        Debug.Log("RAN OUT OF TIME");
        // Time running out costs a life; a new question follows unless that was the last life.
        if (lifeHud.decreaseLifes() == 0)
        {
            canClick = false;
            canClickAnswer = false;
            clockArrow.DOKill();
            Debug.Log("END GAME BAD");
            die(0);
            return;
        }
        // Same reset as NextRound, except ali is not moved back and asked and startingClockTime
        // stay the same, so the replacement question keeps the same time limit.
        isHudOpen = false;
        hud.position = hudButton.transform.position;
        hud.localScale = Vector3.zero;
        canClickAnswer = true;
        canClick = false;
        clockArrow.rotation = Quaternion.identity;
        putQ();
    }

    void Update()
    {
        if (!canClick)
        {
            return;
        }
        // Any left-button press while the HUD is open shrinks it onto the button, then moves ali
        // in before StartRound unlocks play.
        if (Input.GetMouseButtonDown(0) && isHudOpen)
        {
            canClick = false;
            isHudOpen = false;
            sManager.Play(clickFXClip);
            hud.DOScale(Vector3.zero, hudMoveSpeed).SetEase(Ease.Linear);
            hud.DOMove(hudButton.transform.position, hudMoveSpeed).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    ali.DOMoveY(aliArriveYCoord, aliMoveSpeed * 0.5f).SetEase(Ease.Linear)
                      .OnComplete(StartRound);
                });
        }
    }

    void StartRound()
    {
        canClick = true;
        canClickAnswer = true;
        // Only the first round starts its timer here; later rounds start it from putQ.
        if (isGameJustStarted)
        {
            isGameJustStarted = false;
            clockArrow.DORotate(new Vector3(0, 0, -360), startingClockTime, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(RanOutOfTime);
        }
    }

}
