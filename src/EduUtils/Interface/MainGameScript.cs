using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// The base of every mini-game's main script.
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        public bool gameIsDead;

        /// <summary>
        /// Ends the game with result 1 when won or 0 when lost, and logs the result. A game ends once:
        /// a later call changes nothing.
        /// </summary>
        public void die(int result)
        {
            if (this.gameIsDead)
            {
                return;
            }
            this.gameIsDead = true;
            Debug.Log("die(" + result + ")");
        }
    }
}
