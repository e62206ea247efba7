/*
 * Walks an IList by index, from 0 up to the Count read when the enumerator is built, and fetches
 * each element through the list's indexer.
 */
using System.Collections;
using System.Collections.Generic;

namespace WrapperCollection
{
    internal struct Enumerator<T> : IEnumerator<T>, IEnumerator
    {
        #region members
        private IList<T> coll;

        private int position;
        private int Count;

        public Enumerator(IList<T> coll)
        {
            this.position = -1;
            this.coll = coll;
            // Count is captured once, so later changes in the list's size do not change how many
            // steps MoveNext allows.
            this.Count = coll.Count;
        }

        public bool MoveNext()
        {
            position++;
            return (position < Count);
        }

        public void Reset()
        {
            position = -1;
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public T Current
        {
            get { return coll[position]; }
        }

        public void Dispose()
        {
            coll = null;
        }
        #endregion
    }
}
