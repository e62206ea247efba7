/*
 * Holds a bounded integer setting (min, max and current value) and steps it up or down by
 * IncrementValue, clamping at the bounds. Each of the three numbers sits in its own lock-guarded
 * SafeObject, so a single read or write is synchronised. ChangeValue, however, reads and writes in
 * separate locked steps, so the whole step is not atomic. IncrementValue is a plain field with no
 * lock.
 */
namespace VisualRadioPlugin.Drivers
{
    public class EngineValue
    {
        private readonly SafeObject<int> value;
        private readonly SafeObject<int> min;
        private readonly SafeObject<int> max;
        private int incrementValue = 1;

        public EngineValue(int min, int max, int value)
        {
            this.min = new SafeObject<int>(min);
            this.max = new SafeObject<int>(max);
            this.value = new SafeObject<int>(value);
        }

        public int Min => min.Item;
        public int Max => max.Item;
        public int Value
        {
            get => value.Item;
            set => this.value.Item = value;
        }
        public int IncrementValue
        {
            get => incrementValue;
            set => incrementValue = value;
        }

        /// <summary>
        /// Example with min 1, max 30, value 28 and increment 5: Increment computes 33 and clamps
        /// it to 30, and later Increments are skipped because the value is no longer below max. A
        /// value already beyond a bound is left as it is in that direction. Change types other than
        /// Increment and Decrement do nothing.
        /// </summary>
        public void ChangeValue(ValueChangeType changeType)
        {
            switch (changeType)
            {
                case ValueChangeType.Increment:
                    if (value.Item < max.Item)
                    {
                        var val = value.Item + incrementValue;
                        value.Item = val < max.Item ? val : max.Item;
                    }

                    break;
                case ValueChangeType.Decrement:
                    if (value.Item > min.Item)
                    {
                        var val = value.Item - incrementValue;
                        value.Item = val > min.Item ? val : min.Item;
                    }

                    break;
            }
        }


        /// <summary>
        /// Each instance has its own lock object, so the three values lock independently of each
        /// other. The parameterless constructor leaves Item at default(T).
        /// </summary>
        private class SafeObject<T>
        {
            public SafeObject()
            {
            }

            public SafeObject(T val)
            {
                safeObject = val;
            }

            private T safeObject;
            readonly object locker = new object();

            public T Item
            {
                get
                {
                    T val;

                    lock (locker)
                    {
                        val = safeObject;
                    }

                    return val;
                }

                set
                {
                    lock (locker)
                    {
                        safeObject = value;
                    }
                }
            }
        }
    }
}
