/*
 * Runs one trash-sorting level. Each trash object gets a random look in Start, the robot picks one
 * up by touching it, and clicking the matching trash can drops it in. canPickupTrash makes pickup
 * and drop alternate. Results go out as DoSound codes: 1 for a good drop, 0 for a wrong can and 3
 * for a pickup. WallELevelDone is raised once every object is binned.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;
using DG.Tweening;

public class WallE : MonoBehaviour
{
    public event UnityAction WallELevelDone;
    public event UnityAction<int> DoSound;

    public ParticleSystemCleaner goodEffectPrefab;
    public ObjectSequence[] trashObjects;
    public GameObject[] trashCans;
    public ObjectSequence[] trashCanCovers;
    public ObjectSequence wallECarryingTrash;
    public bool canClick;
    /// <summary>
    /// True while nothing is carried. Pickup sets it false, and a good drop sets it back once the
    /// item lands.
    /// </summary>
    private bool canPickupTrash = true;

    Randomizer rndTrashObject;
    GameObject pickedUpItem;
    int numberOfTrashObjectsRemaining;
    private List<GameObject> alreadyClicked;
    void Start()
    {
        // Looks are drawn using the child count of the first trash object, and the draw is reset
        // whenever its rule runs out.
        rndTrashObject = new Randomizer(trashObjects[0].children, false);
        foreach(ObjectSequence t in trashObjects)
        {
            if(!rndTrashObject.randomRule.hasNumbersLeft())
            {
                rndTrashObject.randomRule.Reset();
            }
            t.setCurrentChildIndex(rndTrashObject.getRandom(false));
            t.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += TrashObjectTriggerEntered;
        }
        
        foreach(GameObject t in trashCans)
        {
            t.GetOrAddComponent<MouseEventSystem>().MouseEvent += TrashCanClicked;
        }

        numberOfTrashObjectsRemaining = trashObjects.Length;
        putQ();
    }

    void TrashCanClicked(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canClick && !alreadyClicked.Contains(target))
        {
            int trashCanIndex = Array.IndexOf(trashCans, target);
            // A can whose cover sequence sits at child 0 ignores clicks.
            if(trashCanCovers[trashCanIndex].CurrentChildIndex == 0)
            {
                return;
            }

            // Clicks do nothing while the robot carries no trash.
            if(canPickupTrash)
            {
                return;
            }
            // The second '_'-separated part of the can's name must appear in the carried sprite's
            // name. For a can named bin_paper, a carried child whose name holds paper matches.
            if(wallECarryingTrash.CurrentChild.name.Contains(target.name.Split('_')[1]))
            {
                canClick = false;
                Debug.Log("GOOD CLICK");
                if (DoSound != null)
                {
                    DoSound(1);
                }
                alreadyClicked = new List<GameObject>();
                // Drops by one per correct drop. At zero the level reports done instead of
                // reopening input.
                numberOfTrashObjectsRemaining--;
                wallECarryingTrash.gameObject.SetActive(false);

                pickedUpItem.SetActive(true);
                // The item is unparented from the carry sprite and jumps to the can with height 3,
                // one jump, over 1 s. Input stays off until it lands.
                pickedUpItem.transform.parent = null;
                pickedUpItem.transform.DOJump(target.transform.position, 3, 1, 1).SetEase(Ease.Linear).OnComplete(() => {
                    
                    Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                    Destroy(pickedUpItem);
                    pickedUpItem = null;

                    if(numberOfTrashObjectsRemaining <= 0)
                    {
                        if(WallELevelDone != null)
                        {
                            WallELevelDone();
                        }
                        return;
                    }
                    canPickupTrash = true;
                    canClick = true;

                });
                
            }
            else
            {
                Debug.Log("BAD CLICK");
                // A wrong can stays blocked until the next good drop clears the list. The manager
                // turns code 0 into a lost life.
                alreadyClicked.Add(target);
                if (DoSound != null)
                {
                    DoSound(0);
                }
            }
        }
    }

    void TrashObjectTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if(other.name == "robot")
        {
            if(!canPickupTrash)
            {
                return;
            }
            canPickupTrash = false;
            // Unsubscribing keeps the same object from being picked up twice.
            eventTarget.TriggerEntered -= TrashObjectTriggerEntered;
            if (DoSound != null)
            {
                DoSound(3);
            }
            // The carry sprite shows the same child index as the touched object's look.
            wallECarryingTrash.setCurrentChildIndex((int)eventTarget.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex);
            wallECarryingTrash.gameObject.SetActive(true);

            pickedUpItem = eventTarget.gameObject;
            // The item rides hidden under the carry sprite until a good drop releases it.
            pickedUpItem.transform.parent = wallECarryingTrash.CurrentChild.transform;
            pickedUpItem.transform.localPosition = Vector3.zero;
            pickedUpItem.SetActive(false);
        }
    }
    void putQ()
    {
        alreadyClicked = new List<GameObject>();
        canClick = true;
    }
}
