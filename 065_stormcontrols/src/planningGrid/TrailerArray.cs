using System.Collections;
using System.Collections.Generic;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// Copy of a cell's spot list, compared by value (== included), used as the key of the cell
    /// width cache.
    /// </summary>
    internal sealed class TrailerArray : IEnumerable<TrailerInfo>
    {
        private readonly TrailerInfo[] items;

        public TrailerArray(IEnumerable<TrailerInfo> trailers)
        {
            items = new List<TrailerInfo>(trailers).ToArray();
        }

        public int Count => items.Length;

        public IEnumerator<TrailerInfo> GetEnumerator()
        {
            return ((IEnumerable<TrailerInfo>)items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override bool Equals(object obj)
        {
            var other = obj as TrailerArray;
            if (other == null || other.items.Length != items.Length)
                return false;
            for (int i = 0; i < items.Length; i++)
                if (!Equals(items[i], other.items[i]))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash = items.Length;
            foreach (TrailerInfo item in items)
                hash = hash * 31 + (item == null ? 0 : item.GetHashCode());
            return hash;
        }

        public static bool operator ==(TrailerArray a, TrailerArray b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(TrailerArray a, TrailerArray b)
        {
            return !(a == b);
        }
    }
}
