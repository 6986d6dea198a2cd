/*
 * A lazily created shared instance relays navigation starts: dispatchNavivigationStartEvent calls
 * each NavigationStart subscriber with the given parameters, and does nothing when none are
 * subscribed.
 */
using UnityEngine.Events;

namespace EduUtils.Interface.Events
{
    /// <summary>
    /// Tells the listeners that a navigation starts.
    /// </summary>
    public class NavigationEventSystem
    {
        private static NavigationEventSystem instance;

        public event UnityAction<NavigationEventParams> NavigationStart;

        public static NavigationEventSystem getInstance()
        {
            if (instance == null)
                instance = new NavigationEventSystem();
            return instance;
        }

        public void dispatchNavivigationStartEvent(NavigationEventParams eventParams)
        {
            if (NavigationStart != null)
                NavigationStart(eventParams);
        }
    }
}
