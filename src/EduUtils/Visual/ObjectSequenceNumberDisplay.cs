using UnityEngine;

namespace EduUtils.Visual
{
    [ExecuteInEditMode]
    public class ObjectSequenceNumberDisplay : MonoBehaviour
    {

        /// <summary>
        /// Drag the ObjectSequence objects in the order of the decimals. Least significant to most significant.
        /// ( 1 10 100 ). The order is important
        /// </summary>
        public ObjectSequence[] numbers;
        /// <summary>
        /// If the ObjectSequence does not start from 0 ( 0123456789 ), give the first index here.
        /// For example of the displayed number starts from 3 then ( 3456789 ), enter 3 to the value.
        /// </summary>
        public int spritesStartFrom;

        public int currentNumber;

        private int oldCurrentNumber;

        // If true, when a digit is zero, it won't draw it ( 0000123 -> 123 )
        public bool AutoHideZero = true;

        // if true, will force update 
        public bool reDraw = true;

        #region Public Functions

        /// <summary>
        /// Manually update the current number
        /// </summary>
        /// <param name="number"></param>
        public virtual void setNumber(int number)
        {
            // Both fields are compared because Update passes currentNumber itself, and only
            // oldCurrentNumber shows what was last drawn; reDraw forces the draw all the same.
            if (number == currentNumber && oldCurrentNumber == number && !reDraw)
            {
                return;
            }

            if (number < 0)
            {
                Debug.LogWarning("Cannot display " + number + ". Value must be positive.");
                return;
            }

            string strNumber = number.ToString();

            // A number wider than the display is rejected and the previous digits stay shown.
            if (strNumber.Length > numbers.Length)
            {
                Debug.LogWarning("Cannot display " + strNumber + ". Maximum amount of digits is: " + numbers.Length);
                return;
            }

            // Pads with zeros to the digit count; 42 on four digits becomes "0042".
            while (strNumber.Length < numbers.Length)
                strNumber = "0" + strNumber;

            // Everything is shown again first, because an earlier call may have hidden leading
            // zeros.
            foreach (ObjectSequence os in numbers)
                os.gameObject.SetActive(true);

            bool wasNumberPrinted = false;

            // Character i from the left of strNumber goes to numbers[i].
            for (int i = 0; i < numbers.Length; i++)
            {
                int digit = int.Parse(strNumber[i].ToString());

                // Only zeros before the first non-zero digit are hidden; in "0042", "00" is hidden
                // and "42" is shown.
                if (digit == 0 && !wasNumberPrinted && AutoHideZero)
                {
                    numbers[i].gameObject.SetActive(false);
                }
                else
                    wasNumberPrinted = true;

                // Shifts the digit to the child index; with spritesStartFrom 3, digit 5 selects
                // child 2.
                numbers[i].setCurrentChildIndex(digit - spritesStartFrom);
            }

            // enter this if only a number 0 was entered. Set 0 to display.
            if (!wasNumberPrinted)
            {
                numbers[numbers.Length - 1].setCurrentChildIndex(0);
                numbers[numbers.Length - 1].gameObject.SetActive(true);
            }

            oldCurrentNumber = number;
            currentNumber = number;
        }


        #endregion

        #region Private Functions
        // Update is called once per frame
        protected virtual void Update()
        {
            if (numbers == null)
                return;

            if (numbers.Length == 0)
                return;

            // Redraws when the inspector changed currentNumber or a redraw was requested; this
            // also runs in the editor.
            if (oldCurrentNumber != currentNumber || reDraw)
            {
                setNumber(currentNumber);
                reDraw = false;
            }

        }
        #endregion
    }
}
