/*
 * Turns a chapter button into a click target that freezes the watching eyes, slides a hand sprite
 * up onto the button and then starts navigation. Buttons named cap1 or intro get HandleMouseEvent.
 * All other buttons are grayed and send clicks to the buy box in MainInterface. When the hand
 * tween completes it calls doClick or doIntroClick, which play the press and wait for handEvent to
 * raise TweenEventTarget. After that, doneClick opens the chapter parsed from the object name,
 * while doneIntroClick configures and starts the intro movie.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.InterfacePlayList;
using EduUtils.Visual;
using EduUtils.Common;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Interface.Events;

public class AliCapButton : MonoBehaviour
{
	public AliEye eyes;
	public TweenCallbackHelper handEvent;
	public Animator hand;
	/// <summary>
	/// Horizontal scale for the hand. Its sign also sets which side of the button the hand starts
	/// on, because the start x is offset by 0.5 times this value.
	/// </summary>
	public float handXScale = 1;
	private MouseEventSystem mouseEventSystem;
	private Animator buttonAnimator;

    /// <summary>
    /// Read only on mobile platforms, where it makes the intro movie load from streaming assets.
    /// </summary>
    public bool isIntroOffline;

    void Start()
    {
        this.buttonAnimator = this.GetComponent<Animator>();
        if (this.gameObject.name == "cap1" || this.gameObject.name == "intro")
        {
            this.mouseEventSystem = this.gameObject.GetOrAddComponent<MouseEventSystem>();
            MouseEventProccessor.Instance.captureMouseMouveEvents = true;

            this.mouseEventSystem.MouseEvent += HandleMouseEvent;
        }
        else
        {
            this.gameObject.GetOrAddComponent<_2dxFX_GrayScale>();

            this.mouseEventSystem = this.gameObject.GetOrAddComponent<MouseEventSystem>();
            MouseEventProccessor.Instance.captureMouseMouveEvents = true;
            this.mouseEventSystem.MouseEvent += showDemoMessage;
        }
    }

    void showDemoMessage(GameObject target, MouseEventType type)
    {
        if(type==MouseEventType.CLICK)
        {
            FindObjectOfType<MainInterface>().showBuyBox(target, type);
        }
    }

    void showBuyBox(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
        }
    }

    void HandleMouseEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // Disabling AliEye stops its Update from following the mouse, so the fixed angles set
            // next stay in place while the hand moves.
            this.eyes.enabled = false;
            this.eyes.rotatingPart[0].eulerAngles = new Vector3(0, 0, -74.514f);
            this.eyes.rotatingPart[1].eulerAngles = new Vector3(0, 0, -74.514f);
            foreach (Transform t in this.eyes.staticParts)
            {
                t.eulerAngles = Vector3.zero;
            }
            openCap();
        }
    }

    void openCap()
    {
        if (this.name != "intro")
        {
            // The hand starts at y -3.46 and is offset by half a unit times handXScale. For
            // example, handXScale -1 puts it 0.5 to the left of the button and mirrors it.
            this.hand.transform.position = new Vector3(this.transform.position.x + 0.5f * handXScale, -3.46f, 0);

            // Rises to the button's height in 0.5 seconds at constant speed, then presses it.
            this.hand.transform.DOMoveY(this.transform.position.y, 0.5f).SetEase(Ease.Linear).OnComplete(doClick);

            this.hand.transform.localScale = new Vector3(handXScale, 1, 1);
        }
        else
        {
            this.hand.transform.position = new Vector3(this.transform.position.x + 0.5f * handXScale, -3.46f, 0);

            this.hand.transform.DOMoveY(this.transform.position.y, 0.5f).SetEase(Ease.Linear).OnComplete( doIntroClick);

            this.hand.transform.localScale = new Vector3(handXScale, 1, 1);
        }
    }

    void doClick()
    {
        this.hand.enabled = true;
        this.buttonAnimator.Play("click");
        // Removing before adding keeps a single doneClick subscription if the button is clicked
        // again before the event fires.
        handEvent.TweenEventTarget -= doneClick;
        handEvent.TweenEventTarget += doneClick;
    }

    void doIntroClick()
    {
        this.hand.enabled = true;
        handEvent.TweenEventTarget -= doneIntroClick;
        handEvent.TweenEventTarget += doneIntroClick;
    }

    void doneIntroClick(TweenCallbackHelper helper)
    {
        // Unsubscribes first so the helper's next event does not start the intro again.
        handEvent.TweenEventTarget -= doneIntroClick;
        MovieConfig.MovieType movieType = MovieConfig.MovieType.NORMAL;

        // Streaming assets are used only when both conditions hold; otherwise the movie type stays
        // NORMAL.
        if (Application.isMobilePlatform == true && this.isIntroOffline == true)
        {
            movieType = MovieConfig.MovieType.STREAMING_ASSETS;
        }

        MovieConfig.Create("intro.mp4", "Interface", "Interface", true, true, false, false, true, movieType, false);

        NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(new NavigationEventParams(NavigationEventParams.EventType.START, NavigationEventParams.NavigationTargetType.MOVIE, string.Empty));
    }

    void doneClick(TweenCallbackHelper helper)
    {
        handEvent.TweenEventTarget -= doneClick;
        // The chapter index is zero-based and comes from the number after cap, so cap3 gives 2.
        // The name must be cap followed by an integer, or int.Parse throws.
        EduUtils.Interface.InterfacePlayList.ActionList.currentChapterIndex = int.Parse(this.gameObject.name.Replace("cap", string.Empty)) - 1;
        EduUtils.Interface.InterfacePlayList.ActionList.currentChapter.Reset();

        NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(new NavigationEventParams(NavigationEventParams.EventType.START, NavigationEventParams.NavigationTargetType.CAPITOL, string.Empty));
    }
}
