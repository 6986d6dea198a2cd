/*
 * Reloads the current scene when this object is pressed. Start attaches a MouseEventSystem and
 * subscribes doReloadGame, which acts on a mouse-down only if no load is already running, and
 * clears canClick so later presses do nothing.
 */
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class PuzzleReloadButton : MonoBehaviour
{
    #region FIELDS

    private bool canClick = true;

    #endregion

    #region INIT AND UPDATE

    void Start()
    {
        gameObject.AddComponent<MouseEventSystem>().MouseEvent += doReloadGame;
    }

    #endregion

    #region EVENTS

    private void doReloadGame(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick && !Navigator.getInstance().isLoading)
        {
            canClick = false;
            Navigator.getInstance().LoadLevel(Navigator.getInstance().currentScene);
        }
    }

    #endregion
}
