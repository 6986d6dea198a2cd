/*
 * Controls one level of a ball-and-hand physics puzzle. Clicking the ball area pushes the hand.
 * The ball landing in the bucket raises TheIncredibleMachineLevelDone(1). Hitting the bottom wall
 * starts ResetLevel, which spends a life ball, puts ball and hand back and re-enables play. Sounds
 * and heart loss are requested through DoSound codes, and a listener acts on them.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Sound;

public class TheIncredibleMachine : MonoBehaviour
{
    public GameObject bucketBottom, bottomWall, ballClickableEmptyObject;
    public Rigidbody2D ballRigidBody2D;
    public HandController handController;
    public Rigidbody2D handRigidbody2D;
    public GameObject[] remainingBalls;
    public int remainingLifeBalls = 5;
    public bool canClick;
    
    private Vector3 ballInitialPosition, handInitialPosition;
    
    public event UnityAction<int> TheIncredibleMachineLevelDone;
    public event UnityAction<int> DoSound;

    // Use this for initialization
    void Start()
    {
        ballInitialPosition = ballRigidBody2D.transform.position;
        handInitialPosition = handRigidbody2D.transform.position;

        // Ball physics starts off, and ResetLevel and the Space key switch it off again.
        ballRigidBody2D.simulated = false;

        bucketBottom.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += BucketBottomReached;
        bottomWall.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += BottomWallReached;

        ballClickableEmptyObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += BallClicked;
        putQ();

    }

    private void BallClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            handController.HandPushed();
        }
    }

    public void DoClickSound()
    {
        if (DoSound != null) DoSound(2);
    }
   
    public void ShowRemainingBalls(int balls)
    {
        // All icons are hidden first, then the first balls icons are shown, so 3 shows icons 0 to
        // 2.
        for (int i = 0; i < remainingBalls.Length; i++)
        {
            remainingBalls[i].SetActive(false);
        }

        for (int i = 0; i < balls; i++)
        {
           remainingBalls[i].SetActive(true);
        }
    }

    public void BottomWallReached(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.name.Contains("ball"))
        {
            // Stays unsubscribed until ResetLevel adds it back, so repeated contacts during the
            // one-second wait start only one reset.
            bottomWall.GetOrAddComponent<ColliderEventSystem>().ColliderEntered -= BottomWallReached;
            Debug.Log("BOTTOM REACHED, TAKE ONE LIFEBALL");
            if (DoSound != null) DoSound(0);
            StartCoroutine(ResetLevel());
        }
    }


    IEnumerator ResetLevel()
    {
        yield return new WaitForSeconds(1);
        // Each reset spends one ball. At zero the count refills to 5 and code 3 asks the listener
        // to take a heart.
        remainingLifeBalls--;
        if (remainingLifeBalls <= 0)
        {
            Debug.Log("ALL BALLS LOST, TAKE LIFE");
            if (DoSound != null) DoSound(3);
            remainingLifeBalls = 5;
        }
        ballRigidBody2D.simulated = false;
        ballRigidBody2D.velocity = Vector2.zero;
        // The hand is made kinematic before being moved back, and the ball's velocity is cleared
        // so the next push starts from rest.
        handRigidbody2D.isKinematic = true;
        handRigidbody2D.transform.position = handInitialPosition;
        handRigidbody2D.gameObject.GetComponent<HandController>().canClick = true;
        ballRigidBody2D.transform.position = ballInitialPosition;

        bottomWall.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += BottomWallReached;
        putQ();
        
    }
    

    public void BucketBottomReached(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.name.Contains("ball"))
        {
            Debug.Log("BALL LANDED IN BUCKET! LOAD NEXT LEVEL");
            if (DoSound != null) DoSound(1);
            // Both handlers are removed so a landed ball can neither start a reset nor raise the
            // level event again.
            bottomWall.GetOrAddComponent<ColliderEventSystem>().ColliderEntered -= BottomWallReached;
            bucketBottom.GetOrAddComponent<ColliderEventSystem>().TriggerEntered -= BucketBottomReached;
            if (TheIncredibleMachineLevelDone != null) TheIncredibleMachineLevelDone(1);

        }
    }
    private void putQ()
    {
        ShowRemainingBalls(remainingLifeBalls);
        canClick = true;
    }
    // Update is called once per frame
    void Update()
    {

        // Space resets ball and hand like ResetLevel but spends no ball and does not touch the
        // wall subscription; it also clears the ball's constraints.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            canClick = true;
            ballRigidBody2D.constraints = RigidbodyConstraints2D.None;
            ballRigidBody2D.simulated = false;
            ballRigidBody2D.velocity = Vector2.zero;
            ballRigidBody2D.transform.position = ballInitialPosition;
            handRigidbody2D.isKinematic = true;
            handRigidbody2D.transform.position = handInitialPosition;
            handRigidbody2D.gameObject.GetComponent<HandController>().canClick = true;
        }
    }
}
