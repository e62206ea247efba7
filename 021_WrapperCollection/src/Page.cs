/*
 * Holds one page of values fetched as a batch, a slot per offset for the wrapper shown there, and
 * a CancellationTokenSource for its load. Items stays null until UpdateData, which stores the
 * batch and pushes each value into the wrapper already at that offset.
 */
using Solrovan;
using System;
using System.Threading;
using System.Windows.Threading;

namespace WrapperCollection
{
    public class Page<TKey, TValue>
    {
        #region Items

        public TValue[] Items { get; protected set; }
        #endregion

        #region IsLoading

        public bool IsLoading { get; set; }
        #endregion

        #region Wrapper

        public DataWrapper<TKey, TValue>[] Wrapper { get; protected set; }
        #endregion

        /// <summary>
        /// Created with the page so its load can be cancelled while still running.
        /// </summary>
        public CancellationTokenSource Cts;

        #region PageSize
        private int PageSize;
        #endregion

        public readonly int PageIndex;

        #region Length
        public int Length
        {
            get
            {
                if (this.Items == null)
                    return 0;
                return this.Items.Length;
            }
        }
        #endregion

        #region this[int index]
        
        /// <summary>
        /// recieve is from 0 to PageSize
        /// </summary>
        public TValue this[int index]
        {
            get
            {
                if (index < 0)
                    throw new ArgumentOutOfRangeException();
                // Before UpdateData every non-negative index gives default; afterwards an index
                // past the batch throws from the array.
                if (Items == null)
                    return default(TValue);
                return Items[index];
            }
        }
        #endregion

        public Page(int pageSize, int pageIndex)
        {
            PageSize = pageSize;
            PageIndex = pageIndex;
            this.Cts = new CancellationTokenSource();
            this.Wrapper = new DataWrapper<TKey, TValue>[pageSize];
        }

        public void UpdateData(TValue[] data)
        {
            Items = data;
            // The loop runs over PageSize slots, so data must have an entry at every offset whose
            // wrapper is set.
            for (var i = 0; i < PageSize; ++i)
            {
                var wrapper = Wrapper[i];
                if (wrapper != null)
                    wrapper.Data = data[i];
            }
        }
    }
}
