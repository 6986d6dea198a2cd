/*
 * Drives a port showing one digit with two doors that slide apart vertically to open and together
 * to close. Both door moves use a TimeCalculator built from distance 1 and time 1, so each tween
 * lasts as many seconds as units travelled and the doors keep one speed from any starting point.
 * The port opens itself on Start.
 */
using UnityEngine;
using DG.Tweening;

using EduUtils.Visual;

public class NumberPort : MonoBehaviour
{
    public ObjectSequence sprite;

    public GameObject upperDoor;
    public GameObject lowerDoor;

    TimeCalculator tCalc = new TimeCalculator(1f, 1f);

    float closedY = 0.479f;
    float openY = 1.14f;

    // Use this for initialization
    void Start()
    {
        openDoor();
    }

    public void setNumber(int number)
    {
        sprite.setCurrentChildIndex(number);
    }

    public int getNumber()
    {
        return (int)sprite.CurrentChildIndex;
    }

    public void openDoor()
    {
        // Killing running tweens first lets open and close interrupt each other mid-move.
        upperDoor.transform.DOKill();
        lowerDoor.transform.DOKill();

        Vector3 targetPositionUpper = new Vector3(upperDoor.transform.localPosition.x, openY, 0);
        float timeToTargetUpper = tCalc.calcTime(upperDoor.transform.localPosition, targetPositionUpper);

        // The lower door mirrors the upper one below zero.
        Vector3 targetPositionLower = new Vector3(lowerDoor.transform.localPosition.x, -1f * openY, 0);
        float timeToTargetLower = tCalc.calcTime(lowerDoor.transform.localPosition, targetPositionLower);

        upperDoor.transform.DOLocalMove(targetPositionUpper, timeToTargetUpper).SetEase(Ease.Linear);
        lowerDoor.transform.DOLocalMove(targetPositionLower, timeToTargetLower).SetEase(Ease.Linear);
    }

    public float closeDoor()
    {

        upperDoor.transform.DOKill();
        lowerDoor.transform.DOKill();

        Vector3 targetPositionUpper = new Vector3(upperDoor.transform.localPosition.x, closedY, 0);
        float timeToTargetUpper = tCalc.calcTime(upperDoor.transform.localPosition, targetPositionUpper);
        // Returns the longer of the two moves; from fully open each door travels 1.14 − 0.479 =
        // 0.661 units, so 0.661 seconds.
        float waitTime = timeToTargetUpper;

        Vector3 targetPositionLower = new Vector3(lowerDoor.transform.localPosition.x, -1f * closedY, 0);
        float timeToTargetLower = tCalc.calcTime(lowerDoor.transform.localPosition, targetPositionLower);

        if (timeToTargetLower > waitTime)
            waitTime = timeToTargetLower;

        upperDoor.transform.DOLocalMove(targetPositionUpper, timeToTargetUpper).SetEase(Ease.Linear);
        lowerDoor.transform.DOLocalMove(targetPositionLower, timeToTargetLower).SetEase(Ease.Linear);


        return waitTime;
    }
}
