using UnityEngine;
using EduUtils.Events;

namespace EduUtils.Interface
{
    /// <summary>
    /// The contents screen.
    /// </summary>
    public class MainInterface : MonoBehaviour
    {
        /// <summary>
        /// Whether the full game was bought; until then only the free chapters open.
        /// </summary>
        public static bool ownsGame;

        public GameObject buyBox;

        public void showBuyBox(GameObject target, MouseEventType type)
        {
            this.buyBox.SetActive(true);
        }
    }
}
