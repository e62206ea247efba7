using System;

namespace storm.controls
{
    /// <summary>
    /// Filter value of a number column: rows from beginGap through endGap, both included.
    /// Serializable, as the grid saves its filters with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class RangeFilter
    {
        public int beginGap;
        public int endGap;

        public RangeFilter(int beginGap, int endGap)
        {
            this.beginGap = beginGap;
            this.endGap = endGap;
        }
    }
}
