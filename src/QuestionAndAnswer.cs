/*
 * Runs a timed quiz duel between the player and a computer opponent over toAsk questions. putQ
 * picks a question and a correct answer slot, then slides the panels in. StartRound starts the
 * clock and schedules the opponent's buzz. Whoever presses first answers, and a wrong first answer
 * gives the other side a payback turn, marked by the shared isAliPayBackTurn flag. Correct answers
 * score pointsToGive, while wrong player answers and timeouts cost lives. EndTurn starts the next
 * question or ends the game on scores. Steps run through Invoke and DOTween callbacks, so
 * CancelInvoke and clock tween kills decide which pending step still fires.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;

public class QuestionAndAnswer : MainGameScript
{
    public LifeHUD lifeHud;

    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;

    public ParticleSystemCleaner goodEffectPrefab;
    public ObjectSequence aliHead;

    public ObjectSequence question;
    public ObjectSequence[] answers;
    public MultiDimensionalSpriteArray[] answerSequences;
    
    /// <summary>
    /// Distance the red button sinks when pressed; the opponent's hand rises by half of it.
    /// </summary>
    public float redButtonYMoveAmount = 0.5f;
    public Vector3 answerBoxShrinkScale;
    public Transform aliHandTransform;
    public GameObject redButton;
    public Transform redButtonTransform;
    public ObjectSequence[] aliScoreNumbers;
    public ObjectSequence[] playerScoreNumbers;
    public ObjectSequence playerLightBulb;
    public ObjectSequence aliLightBulb;
    public Transform clockArrow;

    /// <summary>
    /// Seconds for one full turn of the clock hand. Unless the player presses first, the opponent
    /// buzzes after a random delay between aliReactionTimeMin and aliReactionTimeMax seconds.
    /// </summary>
    public float clockTime = 60;
    public float aliReactionTimeMin = 20;
    public float aliReactionTimeMax = 60;

    public float questionPanelX = -6.34f;
    public float answerPanelsX = 6.37f;
    public bool canClick = false;
    public bool canRedButtonClick = false;

    public int pointsToGive = 600;
    public int toAsk = 7;
    /// <summary>
    /// Counts every question put, including ones lost to a timeout; EndTurn ends the game once it
    /// reaches toAsk.
    /// </summary>
    int asked = 0;
    int currentQuestionIndex;
    int goodAnswerIndex;
    /// <summary>
    /// Slot of the player's wrong first answer, which the opponent's payback pick skips; -1 when
    /// there is none.
    /// </summary>
    int badPlayerAnswer = -1;
    Randomizer rndQuestion;
    Randomizer rndAnswer;

    float redButtonInitialY;
    float aliHandInitialY;
    /// <summary>
    /// Off-screen X positions taken in Start from where the panels begin. The X of answers[0] is
    /// reused for every answer panel.
    /// </summary>
    float answersOutOfScreenX;
    float questionOutOfScreenX;

    List<ObjectSequence> alreadyClicked;
    int playerScore = 0;
    int aliScore = 0;
    int aliAnswerIndex;
    /// <summary>
    /// True during the second chance after a wrong first answer, whichever side answered first.
    /// </summary>
    bool isAliPayBackTurn;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");


        foreach(ObjectSequence t in answers)
        {
            t.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += AnswerClicked;
        }
        redButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RedButtonClicked;

        rndQuestion = new Randomizer(question.children, false);
        // The correct-slot draw uses the children of the first slot's first answer sequence, so
        // its range follows that child count.
        rndAnswer = new Randomizer(answerSequences[0][0].children, false);

        // Resting heights are captured once so the press animations can return to them.
        redButtonInitialY = redButtonTransform.position.y;
        aliHandInitialY = aliHandTransform.position.y;

        answersOutOfScreenX = answers[0].transform.position.x;
        questionOutOfScreenX = question.transform.position.x;

        putQ();
    }
    private void RedButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canRedButtonClick)
        {
            // Cancels the scheduled AliPressButton so the opponent cannot buzz after the player.
            CancelInvoke();
            canRedButtonClick = false;
            sManager.Play(clickFXClip);
            // The button goes down over 0.1 s. Because of the 0.11 s delay, it comes back up only
            // after the first tween ends. The player's bulb lights at the bottom, and PlayerTurn
            // runs at the top.
            redButtonTransform.DOMoveY(redButtonTransform.position.y - redButtonYMoveAmount, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                playerLightBulb.setCurrentChildIndex(1);
            });

            redButtonTransform.DOMoveY(redButtonInitialY, 0.1f).SetDelay(0.11f).SetEase(Ease.Linear).OnComplete(PlayerTurn);
        }
    }
    void PlayerTurn()
    {
        // The clock keeps running while the player picks, so RanOutOfTime can still end the
        // question.
        aliHead.setCurrentChildIndex(1);
        canClick = true;
    }
    void AnswerClicked(ObjectSequence target, MouseEventType type)
    {
        // A wrong panel already tried cannot be clicked again in the same question.
        if(type == MouseEventType.DOWN && canClick && !alreadyClicked.Contains(target))
        {
            canClick = false;
            int idx = System.Array.IndexOf(answers, target);
            if(idx == goodAnswerIndex)
            {
                Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
                // Killing the clock tween keeps RanOutOfTime from firing. EndTurn is reached only
                // when the effect reports done.
                clockArrow.DOKill();
                playerScore += pointsToGive;
                UpdateScoreSequences(playerScoreNumbers, playerScore);
                Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
                alreadyClicked.Add(target);
                // Every wrong player answer costs a life, in payback or not, and reaching zero
                // ends the game at once.
                if (lifeHud.decreaseLifes() == 0)
                {
                    //kill game
                    CancelInvoke();
                    Debug.Log("END GAME BAD");
                    this.die(0);
                    return;
                }
                // A wrong first answer gives the opponent a payback turn one second later. A wrong
                // payback answer ends the question.
                if(!isAliPayBackTurn)
                {
                    canRedButtonClick = false;
                    canClick = false;
                    badPlayerAnswer = idx;
                    Invoke("AliPayBack", 1.0f);
                }
                else
                {
                    clockArrow.DOKill();
                    Invoke("EndTurn", 1.0f);
                }
                
            }
        }
    }
    void AliPayBack()
    {
        playerLightBulb.setCurrentChildIndex(0);
        isAliPayBackTurn = true;
        AliPressButton();
    }
    void GoodEffectDone(ParticleSystemEvent target)
    {
        EndTurn();
    }
    void UpdateScoreSequences(ObjectSequence[] scoreNumbers, int score)
    {
        // Writes digits from the rightmost sequence leftwards. For example, 1200 on four sequences
        // shows 1, 2, 0, 0. Digits beyond the sequence count are dropped, so 12000 shows 2000.
        for (int i = scoreNumbers.Length - 1; i >= 0; i--, score /= 10)
            scoreNumbers[i].setCurrentChildIndex(score % 10);
    }
    void putQ()
    {
        asked++;
        alreadyClicked = new List<ObjectSequence>();
        isAliPayBackTurn = false;

        playerLightBulb.setCurrentChildIndex(0);
        aliLightBulb.setCurrentChildIndex(0);
       
        //randomize question
        if (!rndQuestion.randomRule.hasNumbersLeft())
        {
            // The draw is reset whenever its rule reports no numbers left, so questions can keep
            // coming after the pool is used.
            rndQuestion.randomRule.Reset();
        }
        currentQuestionIndex = rndQuestion.getRandom(false);
        question.setCurrentChildIndex(currentQuestionIndex);
        Debug.Log("currentQuestionIndex: " + currentQuestionIndex);

        if (!rndAnswer.randomRule.hasNumbersLeft())
        {
            rndAnswer.randomRule.Reset();
        }
        goodAnswerIndex = rndAnswer.getRandom(false);
        Debug.Log("goodAnswerIndex: " + goodAnswerIndex);

        List<int> answerIndexes = new List<int>();
        for(int i = 0; i < answers.Length; i++)
        {
            // Every panel shows the page for the current question. Within it, child 0 of the
            // answer sequence is used for the correct slot and child 1 or 2 for a wrong slot.
            answers[i].setCurrentChildIndex(currentQuestionIndex);
            if(i == goodAnswerIndex)
            {
                answerSequences[goodAnswerIndex][currentQuestionIndex].setCurrentChildIndex(0);

                continue;
            }
            int wrongIdx;
            do
            {
                // Integer Random.Range excludes the upper bound, so this yields 1 or 2.
                // answerIndexes keeps two wrong slots from showing the same choice.
                wrongIdx = Random.Range(1, 3);
            } while (answerIndexes.Contains(wrongIdx));
            
            answerIndexes.Add(wrongIdx);
            answerSequences[i][currentQuestionIndex].setCurrentChildIndex(wrongIdx);
        }

        foreach(ObjectSequence t in answers)
        {
            t.transform.DOMoveX(answerPanelsX, 1.0f).SetEase(Ease.Linear);
        }
        // StartRound runs once the question panel finishes its 1 s slide in.
        question.transform.DOMoveX(questionPanelX, 1.0f).SetEase(Ease.Linear).OnComplete(StartRound);

        
        
    }
    void StartRound()
    {
        canRedButtonClick = true;
        // The hand is reset to upright and turned a full -360 degrees about Z over clockTime
        // seconds. When it finishes, RanOutOfTime is called.
        clockArrow.rotation = Quaternion.identity;
        clockArrow.DORotate(new Vector3(0, 0, -360), clockTime, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(RanOutOfTime);
        float aliReactionTime = Random.Range(aliReactionTimeMin, aliReactionTimeMax);
        Invoke("AliPressButton", aliReactionTime);
    }
    void AliPressButton()
    {
        // Both the red button and answer clicks stay blocked while the opponent answers.
        canRedButtonClick = false;
        canClick = false;
        sManager.Play(clickFXClip);
        if (isAliPayBackTurn)
        {
            // In payback the clock is stopped for good. On a first buzz it is only paused, so
            // StartPlayerPayBack can resume it.
            clockArrow.DOKill();
            aliLightBulb.setCurrentChildIndex(1);
            AliTurn();
        }
        else
        {
            clockArrow.DOPause();
            // The hand rises half the button travel over 0.1 s, then drops to half below rest over
            // 0.2 s starting at 0.11 s. It returns to rest starting at 0.32 s, and AliTurn runs
            // when that ends.
            float amountToGoUp = redButtonYMoveAmount * 0.5f;
            aliHandTransform.DOMoveY(aliHandTransform.position.y + amountToGoUp, 0.1f).SetEase(Ease.Linear);
            aliHandTransform.DOMoveY(aliHandInitialY - amountToGoUp, 0.2f).SetDelay(0.11f).SetEase(Ease.Linear).OnComplete(() =>
            {
                aliLightBulb.setCurrentChildIndex(1);
            });
            aliHandTransform.DOMoveY(aliHandInitialY, 0.1f).SetDelay(0.11f + 0.21f).SetEase(Ease.Linear).OnComplete(AliTurn);
        }
      
    }
    void AliTurn()
    {
        aliHead.setCurrentChildIndex(2);
        float delayCounter = 0;
        float delayAmount = 0.3f;
        // Each panel shrinks and then regrows for 0.3 s each, one panel after another; with three
        // panels delayCounter ends at 1.8 s.
        foreach(ObjectSequence t in answers)
        {
            t.transform.DOScale(answerBoxShrinkScale, delayAmount).SetEase(Ease.Linear).SetDelay(delayCounter);
            delayCounter += delayAmount;
            t.transform.DOScale(Vector3.one, delayAmount).SetEase(Ease.Linear).SetDelay(delayCounter);
            delayCounter += delayAmount;
        }
        if(isAliPayBackTurn)
        {
            do
            {
                // Picks slot 0, 1 or 2. In payback it rerolls until the pick differs from the
                // player's wrong slot, then clears that slot.
                aliAnswerIndex = Random.Range(0, 3);
            } while (aliAnswerIndex == badPlayerAnswer);
            badPlayerAnswer = -1;
        }
        else
        {
            aliAnswerIndex = Random.Range(0, 3);
        }
        
        for (int i = 0; i < answers.Length; i++)
            {
                if (i == aliAnswerIndex)
                    continue;
                // After the flashing, every panel except the chosen one slides off over 1 s. The
                // answer is checked once that ends, which is 2.8 s with three panels.
                answers[i].transform.DOMoveX(answersOutOfScreenX, 1.0f).SetEase(Ease.Linear).SetDelay(delayCounter);
            }

            Invoke("CheckAliAnswer", delayCounter + 1.0f);
    }
    void CheckAliAnswer()
    {
        if (aliAnswerIndex == goodAnswerIndex)
        {
            // This drops any pending timed call, and stops the clock paused when Ali pressed, before
            // the turn ends.
            CancelInvoke();
            clockArrow.DOKill();
            Debug.Log("ALI GOOD CLICK");
            sManager.Play(goodFXClip);
            // The effect spawned here has no done handler, so EndTurn is timed for 2 s instead.
            aliScore += pointsToGive;
            UpdateScoreSequences(aliScoreNumbers, aliScore);
            
            Instantiate(goodEffectPrefab, answers[aliAnswerIndex].transform.position, Quaternion.identity);
            Invoke("EndTurn", 2);
        }
        else
        {
            Debug.Log("ALI BAD CLICK");
            sManager.Play(badFXClip);
            aliHead.setCurrentChildIndex(1);
            // A wrong first answer by the opponent gives the player a payback turn. Panel tweens
            // still running are killed, the panels slide back in, and control returns after 1 s.
            if (!isAliPayBackTurn)
            {
                isAliPayBackTurn = true;
                foreach (ObjectSequence t in answers)
                {
                    t.transform.DOKill();
                    t.transform.DOMoveX(answerPanelsX, 1.0f).SetEase(Ease.Linear);
                }
                Invoke("StartPlayerPayBack", 1.0f);
            }
            else
            {
                // A wrong payback answer by the opponent costs the player nothing and ends the
                // question.
                Invoke("EndTurn", 2);
            }
        }
        
    }
    void StartPlayerPayBack()
    {
        aliLightBulb.setCurrentChildIndex(0);
        // The player's bulb lights and only answer clicks are allowed. DOPlay resumes the clock
        // that AliPressButton paused.
        playerLightBulb.setCurrentChildIndex(1);

        canRedButtonClick = false;
        canClick = true;
        clockArrow.DOPlay();
    }
    void EndTurn()
    {
        aliHead.setCurrentChildIndex(0);
        if (asked >= toAsk)
        {
            // After the last question, a tie counts as a player win.
            if(playerScore >= aliScore)
            {
                //win level
                Debug.Log("END GAME GOOD");
                this.die(1);
                return;
            }
            else
            {
                //lose level
                Debug.Log("END GAME BAD");
                this.die(0);
                return;
            }
        }

        // The panels jump straight back off screen so putQ can slide them in again.
        question.transform.position = new Vector3(questionOutOfScreenX, question.transform.position.y, 0);
        foreach (ObjectSequence t in answers)
        {
            t.transform.position = new Vector3(answersOutOfScreenX, t.transform.position.y, 0);
        }
        putQ();
    }
    private void RanOutOfTime()
    {
        // Only the completed clock tween calls this method.
        Debug.Log("RAN OUT OF TIME");
        sManager.Play(badFXClip);
        canClick = false;
        CancelInvoke();
        if (lifeHud.decreaseLifes() == 0)
        {
            //kill game
            Debug.Log("END GAME BAD");
            this.die(0);
            return;
        }
        // A timeout stops clicking, drops pending calls, costs a life and moves on, and it still
        // counts toward toAsk because putQ increments asked.
        putQ();
    }
}
