/*
 * Holds the settings of the movie to play next in the static current field. Create builds a new
 * config, fills every field from its arguments, stores it in current and returns it. Each call
 * replaces the previous settings, so readers of current see the latest.
 */
namespace EduUtils.Interface
{
    /// <summary>
    /// The settings of the movie to play next.
    /// </summary>
    public class MovieConfig
    {
        public enum MovieType
        {
            NORMAL,
            STREAMING_ASSETS
        }

        public static MovieConfig current;

        public string movieName;
        public string sceneAfter;
        public string sceneOnSkip;
        public bool canSkip;
        public bool showControls;
        public bool loop;
        public bool hasSubtitles;
        public bool fadeIn;
        public MovieType movieType;
        public bool isOnline;

        /// <summary>
        /// Makes the given settings the current movie and returns them.
        /// </summary>
        public static MovieConfig Create(string movieName, string sceneAfter, string sceneOnSkip, bool canSkip, bool showControls, bool loop, bool hasSubtitles, bool fadeIn, MovieType movieType, bool isOnline)
        {
            // A new object on each call, so a reference kept from an earlier call keeps the old
            // settings.
            current = new MovieConfig();
            current.movieName = movieName;
            current.sceneAfter = sceneAfter;
            current.sceneOnSkip = sceneOnSkip;
            current.canSkip = canSkip;
            current.showControls = showControls;
            current.loop = loop;
            current.hasSubtitles = hasSubtitles;
            current.fadeIn = fadeIn;
            current.movieType = movieType;
            current.isOnline = isOnline;
            return current;
        }
    }
}
