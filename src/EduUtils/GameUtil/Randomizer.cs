using System;
using System.Collections;
using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws indexes of a collection, or ints from min to max inclusive. The default rule never
    /// repeats a value until randomRule.Reset(). With autoReset, an empty pool refills itself on the
    /// next draw.
    /// </summary>
    public class Randomizer
    {
        public IRandomizerRule<int> randomRule;

        private int min;
        private int max;
        private bool autoReset;

        public Randomizer(ICollection collection, bool autoReset = true)
            : this(0, collection.Count - 1, autoReset)
        {
        }

        public Randomizer(int min, int max, bool autoReset = true)
            : this(min, max, new NoRepeatRule(min, max), autoReset)
        {
        }

        private Randomizer(int min, int max, IRandomizerRule<int> randomRule, bool autoReset)
        {
            this.min = min;
            this.max = max;
            this.randomRule = randomRule;
            this.autoReset = autoReset;
        }

        /// <summary>
        /// A randomizer over min to max inclusive that draws by the rule TRule, which is built
        /// with (min, max).
        /// </summary>
        public static Randomizer CreateRandomizer<TRule>(int min, int max) where TRule : IRandomizerRule<int>
        {
            return new Randomizer(min, max, (IRandomizerRule<int>)Activator.CreateInstance(typeof(TRule), min, max), true);
        }

        public static Randomizer CreateRandomizer<TRule>(ICollection collection, bool autoReset) where TRule : IRandomizerRule<int>
        {
            return new Randomizer(0, collection.Count - 1, (IRandomizerRule<int>)Activator.CreateInstance(typeof(TRule), 0, collection.Count - 1), autoReset);
        }

        public int getRandom()
        {
            return this.getRandom(this.autoReset);
        }

        /// <summary>
        /// Draws a value the rule allows and blocks it; autoReset says whether an empty pool
        /// refills first.
        /// </summary>
        public int getRandom(bool autoReset)
        {
            if (autoReset && !this.randomRule.hasNumbersLeft())
                this.randomRule.Reset();

            List<int> allowed = new List<int>();
            for (int i = this.min; i <= this.max; i++)
            {
                if (!this.randomRule.IsBlocked(i))
                    allowed.Add(i);
            }

            int value = allowed[UnityEngine.Random.Range(0, allowed.Count)];
            this.randomRule.addBlock(value);
            return value;
        }

        /// <summary>
        /// The default rule: a drawn value stays blocked until Reset.
        /// </summary>
        private class NoRepeatRule : IRandomizerRule<int>
        {
            private int count;
            private List<int> blocked = new List<int>();

            public NoRepeatRule(int min, int max)
            {
                this.count = max - min + 1;
            }

            public bool IsBlocked(int arg)
            {
                return this.blocked.Contains(arg);
            }

            public void addBlock(int arg)
            {
                this.blocked.Add(arg);
            }

            public void removeBlock(int arg)
            {
                this.blocked.Remove(arg);
            }

            public int getLastBlock()
            {
                return this.blocked[this.blocked.Count - 1];
            }

            public bool hasNumbersLeft()
            {
                return this.getNumbersLeft() > 0;
            }

            public int getNumbersLeft()
            {
                return this.count - this.blocked.Count;
            }

            public void Reset()
            {
                this.blocked.Clear();
            }
        }
    }
}
