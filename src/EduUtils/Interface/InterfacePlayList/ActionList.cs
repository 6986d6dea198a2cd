using System.Collections.Generic;

namespace EduUtils.Interface.InterfacePlayList
{
    /// <summary>
    /// The actions of one chapter, played in order.
    /// </summary>
    public class ActionList
    {
        public static int currentChapterIndex;

        private static Dictionary<int, ActionList> chapters = new Dictionary<int, ActionList>();

        /// <summary>
        /// The chapter at currentChapterIndex.
        /// </summary>
        public static ActionList currentChapter
        {
            get
            {
                if (!chapters.ContainsKey(currentChapterIndex))
                    chapters[currentChapterIndex] = new ActionList();
                return chapters[currentChapterIndex];
            }
        }

        public int currentActionIndex;

        /// <summary>
        /// Goes back to the first action.
        /// </summary>
        public void Reset()
        {
            this.currentActionIndex = 0;
        }
    }
}
