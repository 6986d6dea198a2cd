/*
 * A randomizer rule that blocks only the latest drawn value: addBlock replaces it, removeBlock or
 * Reset clears it, and the pool holds the range count less one while a value is blocked.
 */
namespace EduUtils.GameUtil.RandomizerRules
{
    /// <summary>
    /// Blocks only the last value drawn, so a value never comes twice in a row.
    /// </summary>
    public class SemiRandom : IRandomizerRule<int>
    {
        private int count;
        private bool hasLast;
        private int last;

        public SemiRandom(int min, int max)
        {
            this.count = max - min + 1;
        }

        public bool IsBlocked(int arg)
        {
            return this.hasLast && arg == this.last;
        }

        public void addBlock(int arg)
        {
            this.last = arg;
            this.hasLast = true;
        }

        public void removeBlock(int arg)
        {
            if (this.IsBlocked(arg))
                this.hasLast = false;
        }

        public int getLastBlock()
        {
            return this.last;
        }

        public bool hasNumbersLeft()
        {
            return this.getNumbersLeft() > 0;
        }

        public int getNumbersLeft()
        {
            // Example: min 0, max 3 gives count 4, so 3 are left after a draw; with a one-value
            // range none are left, and an auto-resetting Randomizer resets the rule.
            return this.hasLast ? this.count - 1 : this.count;
        }

        public void Reset()
        {
            this.hasLast = false;
        }
    }
}
