/*
 * Clicking moves the panel between its starting Y and YPositionToMove, playing the main script's
 * click sound. Clicks are blocked while the move tween runs and turned back on in its completion
 * callback.
 */
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;

public class LegendPanelController : MonoBehaviour
{
    public FindTheTreasure mainScript;
    public Transform thisTransform;
    public float YPositionToMove, moveSpeed = 0.5f;
    public bool canClick = true;
    bool isPanelShowing = false;
    float originalPositionY;

    // Use this for initialization
    void Start()
    {
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += LegendPanelClicked;
        // The starting Y is recorded so the panel can return to it.
        originalPositionY = thisTransform.position.y;
    }

    private void LegendPanelClicked(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick )
        {
            mainScript.sManager.Play(mainScript.clickFXClip);
            if (isPanelShowing)
            {
                canClick = false;
                isPanelShowing = false;
                // isPanelShowing flips before the tween starts, so the next click sends the panel
                // the other way.
                thisTransform.DOMoveY(originalPositionY, moveSpeed).SetEase(Ease.Linear).OnComplete(()=> canClick = true);
            }
            else
            {
                canClick = false;
                isPanelShowing = true;
                thisTransform.DOMoveY(YPositionToMove, moveSpeed).SetEase(Ease.Linear).OnComplete(() => canClick = true);
            }

        }
    }
}
