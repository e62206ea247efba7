namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// A time counted in ticks of Ticks seconds: Value * Ticks.Num / Ticks.Den seconds.
    /// </summary>
    public struct DmTime
    {
        public long Value;
        public DmFractional Ticks;

        public DmTime(long value, DmFractional ticks)
        {
            Value = value;
            Ticks = ticks;
        }

        /// <summary>
        /// The sum is counted in the ticks of a; b is converted to them when its ticks differ.
        /// </summary>
        public static DmTime operator +(DmTime a, DmTime b)
        {
            long b_value = b.Value;
            if (b.Ticks.Num != a.Ticks.Num || b.Ticks.Den != a.Ticks.Den)
                b_value = b.Value * b.Ticks.Num * a.Ticks.Den / ((long)b.Ticks.Den * a.Ticks.Num);
            return new DmTime(a.Value + b_value, a.Ticks);
        }
    }
}
