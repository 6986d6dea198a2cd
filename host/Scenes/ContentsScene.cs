/*
 * Builds the contents screen: a camera, the main interface with its hidden buy box, an eyes
 * object, the hand and three chapter buttons. All three buttons share the same eyes, hand Animator
 * and callback helper, so one hand serves every button. A static handler is attached to the
 * navigation event system once and prints each navigation start it hears.
 */
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Interface;
using EduUtils.Interface.Events;
using EduUtils.Interface.InterfacePlayList;
using EduUtils.Visual;

/// <summary>
/// The contents screen: MainInterface with its buy box, the chapter buttons cap1 and cap2 and the
/// intro button, Ali's eyes, and the hand whose animation ends in dispatchWithCurrent. The host
/// prints the navigation events it hears.
/// </summary>
public class ContentsScene : SceneBuilder
{
    /// <summary>
    /// Static so the subscription outlives a rebuild of this scene; without the guard, each Build
    /// would add another handler and every event would print once more.
    /// </summary>
    static bool listening;

    public override string Name { get { return "Contents"; } }

    public override void Build()
    {
        if (!listening)
        {
            listening = true;
            NavigationEventSystem.getInstance().NavigationStart += Heard;
        }
        MakeCamera();
        GameObject main = Make("MainInterface");
        main.AddComponent<MainInterface>().buyBox = Make("buyBox", main.transform);
        main.GetComponent<MainInterface>().buyBox.SetActive(false);

        GameObject eyes = Make("aliEyes", null, -5, 2);
        AliEye eye = eyes.AddComponent<AliEye>();
        eye.rotatingPart = new[] { Make("eye_left", eyes.transform, -0.3f).transform, Make("eye_right", eyes.transform, 0.3f).transform };
        eye.staticParts = new[] { Make("eyebrows", eyes.transform, 0, 0.5f).transform };

        GameObject hand = Make("hand", null, 0, -4);
        Animator handAnimator = hand.AddComponent<Animator>();
        // The press clip carries an event at its end that calls dispatchWithCurrent; the Animator
        // starts disabled so it does not play on load.
        handAnimator.clips.Add(Animation("press", 0.5f, "dispatchWithCurrent"));
        handAnimator.enabled = false;
        TweenCallbackHelper handEvent = hand.AddComponent<TweenCallbackHelper>();

        string[] names = { "intro", "cap1", "cap2" };
        for (int i = 0; i < names.Length; i++)
        {
            // The buttons sit at x = -2, 1 and 4 for intro, cap1 and cap2.
            GameObject button = Make(names[i], null, -2 + 3 * i, 0);
            Box(button, 2, 2);
            button.AddComponent<Animator>().clips.Add(Animation("click", 0.3f, null));
            Make(names[i] + "_image", button.transform).AddComponent<Image>();
            Make(names[i] + "_title", button.transform, 0, -0.8f).AddComponent<Image>();
            AliCapButton cap = button.AddComponent<AliCapButton>();
            cap.eyes = eye;
            cap.hand = handAnimator;
            cap.handEvent = handEvent;
            button.AddComponent<CuprinsCapButton>();
        }
    }

    /// <summary>
    /// The event time equals the clip length, so it fires at the clip's end; a null name adds no
    /// event, as with each button's click clip.
    /// </summary>
    static AnimationClip Animation(string name, float length, string eventAtEnd)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        if (eventAtEnd != null)
        {
            clip.AddEvent(new AnimationEvent { time = length, functionName = eventAtEnd });
        }
        return clip;
    }

    static void Heard(NavigationEventParams e)
    {
        // A chapter target reports the current chapter index; any other target reports the current
        // movie's name.
        string about = e.targetType == NavigationEventParams.NavigationTargetType.CAPITOL
            ? "chapter index " + ActionList.currentChapterIndex : "movie " + MovieConfig.current.movieName;
        Debug.Log("navigation " + e.type + " " + e.targetType + " (" + about + ")");
    }
}
