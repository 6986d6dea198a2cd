namespace EduUtils.Interface.Events
{
    /// <summary>
    /// What a navigation event is about: its kind, the kind of target and the target's name.
    /// </summary>
    public class NavigationEventParams
    {
        public enum EventType
        {
            START
        }

        public enum NavigationTargetType
        {
            MOVIE,
            CAPITOL
        }

        public EventType type;
        public NavigationTargetType targetType;
        public string target;

        public NavigationEventParams(EventType type, NavigationTargetType targetType, string target)
        {
            this.type = type;
            this.targetType = targetType;
            this.target = target;
        }
    }
}
