/*
 * Shows a three-digit number on a row of ObjectSequence digits plus a two-state light bulb, and
 * runs timed blink effects on either. Blink coroutines wait blinkDelay between steps, and the
 * public blink methods return the total duration so callers can wait it out. Only one light blink
 * runs at a time, tracked in currentBlink.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;

public class NumberDisplay : MonoBehaviour
{
    public ObjectSequence lightBulb;

    public ObjectSequence[] numbers;

    private Coroutine currentBlink;

    private float blinkDelay = 0.25f;

    public void setNumber(int number)
    {
        string numberStr = number.ToString();

        // Pads to three digits, e.g. 7 becomes "007", so numbers[0] gets the hundreds digit.
        while(numberStr.Length < 3)
            numberStr = "0" + numberStr;

        for (int i = 0; i < numbers.Length; i++)
            numbers[i].setCurrentChildIndex(int.Parse(numberStr[i].ToString()));


    }

    public void setLight(int state)
    {
        // Stopping the blink first keeps it from overwriting the state set here.
        if (currentBlink != null)
            StopCoroutine(currentBlink);

        lightBulb.setCurrentChildIndex(state);
    }

    public int getNumber()
    {
        return ((int)numbers[0].CurrentChildIndex * 100) + ((int)numbers[1].CurrentChildIndex * 10) + ((int)numbers[2].CurrentChildIndex);
    }

    public float blinkLight(int times)
    {
        if (currentBlink != null)
            StopCoroutine(currentBlink);

        currentBlink = StartCoroutine(doBlinkLight(times));

        // e.g. 8 toggles take 8 × 0.25 = 2 seconds.
        return (blinkDelay * times);
    }

    public float blinkNumber(int number, GameObject result)
    {

        ObjectSequence target = null;

        foreach (ObjectSequence os in numbers)
        {
            if(os.CurrentChildIndex == number)
            {
                target = os;
                break;
            }
        }

        int count = 8;

        // The result object is shown, then flipped eight times, so it ends active; meanwhile the
        // digit alternates between full and half alpha.
        StartCoroutine(doBlinkDigit(target.CurrentChild.GetComponent<SpriteRenderer>(), count, result));

        return (count * blinkDelay);
    }

    IEnumerator doBlinkDigit(SpriteRenderer digit, int times, GameObject result)
    {
        result.SetActive(true);

        for(int i = 0; i < times; i++)
        {
            Color targetColor = Color.white;
            targetColor.a = (digit.color.a == 1f) ? 0.5f : 1f;

            digit.color = targetColor;

            result.SetActive(!result.activeSelf);

            yield return new WaitForSeconds(blinkDelay);
        }
    }

    IEnumerator doBlinkLight(int times)
    {
        for(int i = 0; i < times; i++)
        {
            lightBulb.setCurrentChildIndex((lightBulb.CurrentChildIndex == 0) ? 1 : 0);
            yield return new WaitForSeconds(blinkDelay);
        }
    }
}
