using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An animal hiding at its spawn slot. Once shown it peeks out now and then: it moves by peekOffset
/// with its exclamation mark showing, stays peekTime, and hides again.
/// </summary>
public class PhotoBombAnimalController : MonoBehaviour
{
    public event UnityAction AnimalMoved;

    /// <summary>
    /// The hiding slot; no two animals shown together share one.
    /// </summary>
    public int spawnPosition;
    public GameObject exclamationMark;
    public Vector3 peekOffset = new Vector3(0, 1, 0);
    public float moveTime = 0.5f;
    public float peekTime = 2f;
    public float minHideTime = 2f;
    public float maxHideTime = 5f;

    /// <summary>
    /// True while the animal peeks out.
    /// </summary>
    public bool canBePhotoBombed;

    /// <summary>
    /// Moves the exclamation mark from the animal to the animal's parent, so it stays at the hiding
    /// place while the animal moves.
    /// </summary>
    public void UnParentExclamationMark()
    {
        this.exclamationMark.transform.parent = this.transform.parent;
    }

    void Start()
    {
        this.exclamationMark.SetActive(false);
        StartCoroutine(peek());
    }

    IEnumerator peek()
    {
        Vector3 hidingPosition = this.transform.localPosition;
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(this.minHideTime, this.maxHideTime));
            this.canBePhotoBombed = true;
            this.exclamationMark.SetActive(true);
            this.move(hidingPosition + this.peekOffset);
            yield return new WaitForSeconds(this.moveTime + this.peekTime);
            this.move(hidingPosition);
            yield return new WaitForSeconds(this.moveTime);
            this.exclamationMark.SetActive(false);
            this.canBePhotoBombed = false;
        }
    }

    void move(Vector3 localPosition)
    {
        this.transform.DOLocalMove(localPosition, this.moveTime);
        if (AnimalMoved != null)
            AnimalMoved();
    }
}
