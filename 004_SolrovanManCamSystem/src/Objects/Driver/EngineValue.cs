/*
 * Holds a serializable numeric camera engine setting: a minimum, a maximum, the current value and
 * a step size. ChangeValue moves the value by one step and clamps it to the range, while the
 * constructor and the Value setter store values as given, without clamping.
 */
using System.Runtime.Serialization;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    [DataContract(Namespace = "solrovan.ru/camera_driver_v1")]
    public class EngineValue
    {
        [DataMember]
        private SafeObject<int> value = new SafeObject<int>(0);
        [DataMember]
        private SafeObject<int> min = new SafeObject<int>(0);
        [DataMember]
        private SafeObject<int> max = new SafeObject<int>(0);
        /// <summary>
        /// Step used by ChangeValue; defaults to 1.
        /// </summary>
        [DataMember]
        private int incrementValue = 1;

        public EngineValue(int min, int max, int value)
        {
            this.min.Item = min;
            this.max.Item = max;
            this.value.Item = value;
        }

        public int Min
        {
            get { return min.Item; }
        }

        public int Max
        {
            get { return max.Item; }
        }

        public int Value
        {
            get { return value.Item; }
            set { this.value.Item = value; }
        }

        public int IncrementValue
        {
            get { return incrementValue; }
            set { incrementValue = value; }
        }

        /// <summary>
        /// Increment example: min 0, max 10, value 8, step 3 gives 11, which is not below 10, so
        /// the value becomes 10. Decrement from 2 with step 3 gives -1, which is not above 0, so
        /// the value becomes 0. A value already at or past the limit is left untouched.
        /// </summary>
        public void ChangeValue(ValueChangeType changeType)
        {
            switch (changeType)
            {
                case ValueChangeType.Increment:
                    if (value.Item < max.Item)
                    {
                        value.Item = value.Item + incrementValue < max.Item ? value.Item + incrementValue : max.Item;
                    }
                    break;
                case ValueChangeType.Decrement:
                    if (value.Item > min.Item)
                    {
                        value.Item = value.Item - incrementValue > min.Item ? value.Item - incrementValue : min.Item;
                    }
                    break;
            }
        }
    }
}
