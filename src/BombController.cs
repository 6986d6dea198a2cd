/*
 * Destroys a bomb in one of two ways. If the pointer enters it, it spawns bombEffectPrefab, raises
 * BombControllerTakeLife and destroys itself. If it falls below y = -20 untouched, it is removed
 * with no event. isEnd stops Update once either has happened.
 */
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class BombController : MonoBehaviour
{
    public ParticleSystemCleaner bombEffectPrefab;
    public event UnityAction BombControllerTakeLife;
    bool isEnd;
    Transform thisTransform;

    // Use this for initialization
    void Start()
    {
        // Turns on mouse-move capture in the shared processor before subscribing, because this
        // handler reacts to ENTER events.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        thisTransform = transform;
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += BombController_MouseEvent;
    }

    private void BombController_MouseEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.ENTER)
        {
            // Unsubscribes first, since Destroy only takes effect later in the frame and another
            // ENTER before then would raise the event twice.
            gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= BombController_MouseEvent;
            isEnd = true;
            Instantiate(bombEffectPrefab, transform.position, Quaternion.identity);
            if (BombControllerTakeLife != null) BombControllerTakeLife();
            Destroy(this.gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (isEnd)
        {
            return;
        }

        // A bomb that falls out of play this way costs no life.
        if (thisTransform.position.y < -20)
        {
            isEnd = true;
            Destroy(this.gameObject);
        }


    }
}
