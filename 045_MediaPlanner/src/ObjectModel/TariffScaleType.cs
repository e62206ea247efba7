/*
 * Defines three fixed tariffication types (per second, per show and per step) with values 0, 1 and
 * 2. Each is a single shared instance, so reference comparison works, and FromValue maps an
 * integer back to one of them. ToString reads the description from resources each time it is
 * called.
 */
using System.Collections.Generic;
using MediaPlanner.Collections;
using MediaPlanner.Properties;

namespace MediaPlanner.ObjectModel
{
    public class TariffScaleType
    {
        public static readonly TariffScaleType PerSecond;
        public static readonly TariffScaleType ForPlacement;
        public static readonly TariffScaleType ForStepping;
        private static List<TariffScaleType> tariffScaleTypes;

        /// <summary>
        /// A delegate rather than a string, so the resource is read on each ToString, not once at
        /// type initialization.
        /// </summary>
        private readonly Fun<string> description;
        private readonly int value;

        static TariffScaleType()
        {
            // The list order matches the values 0, 1 and 2.
            tariffScaleTypes = new List<TariffScaleType>();
            PerSecond = new TariffScaleType(0, () => Resources.Str_TarificationType_PerSecond);
            ForPlacement = new TariffScaleType(1, () => Resources.Str_TarificationType_PerShow);
            ForStepping = new TariffScaleType(2, () => Resources.Str_TarificationType_PerStep);

            tariffScaleTypes.Add(PerSecond);
            tariffScaleTypes.Add(ForPlacement);
            tariffScaleTypes.Add(ForStepping);
        }

        /// <summary>
        /// Private, so these three instances are the only ones.
        /// </summary>
        private TariffScaleType(int value, Fun<string> description)
        {
            this.value = value;
            this.description = description;
        }
        
        public int Value
        {
            get
            {
                return value;
            }
        }

        public static TariffScaleType FromValue(int value)
        {
            // Values other than 0, 1 or 2 throw ArgumentException.
            switch (value)
            {
                case 0:
                    return PerSecond;
                case 1:
                    return ForPlacement;
                case 2:
                    return ForStepping;
                default:
                    throw new System.ArgumentException();
            }
        }

        public static List<TariffScaleType> TariffScaleTypes
        {
            get
            {
                return tariffScaleTypes;
            }
        }

        public override string ToString()
        {
            return description();
        }
    }
}
