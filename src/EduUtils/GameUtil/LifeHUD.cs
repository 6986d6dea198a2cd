using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Shows the lives left as hearts; the lives start at the number of hearts.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        public SpriteRenderer[] hearts;

        private int lifes = -1;

        public int _currentLifes
        {
            get
            {
                if (this.lifes < 0)
                    this.lifes = this.hearts.Length;
                return this.lifes;
            }
            set
            {
                this.lifes = value;
            }
        }

        /// <summary>
        /// Takes one life, hiding the last heart shown, and returns the lives left; never below 0.
        /// </summary>
        public int decreaseLifes()
        {
            if (this._currentLifes > 0)
            {
                this._currentLifes--;
                this.hearts[this._currentLifes].enabled = false;
            }
            return this._currentLifes;
        }
    }
}
