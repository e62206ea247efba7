using System;
using System.Collections;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// The grid blocks of one day in time order, with the spots that found no block of theirs.
    /// The media grid caches it per day and counts its users: a new list has one reference,
    /// AddRef adds one, Dispose releases one, and a list with none left is loaded again.
    /// </summary>
    public class GridBlockList : IEnumerable<GridBlock>, IDisposable
    {
        private readonly List<GridBlock> blocks;

        public GridBlockList(IEnumerable<GridBlock> blocks, DateTime date)
        {
            this.blocks = new List<GridBlock>(blocks);
            Date = date;
            RefCount = 1;
            InvalidPhonograms = new List<InvalidSpotInfo>();
        }

        public DateTime Date { get; private set; }

        public int RefCount { get; private set; }

        /// <summary>
        /// Spots of the day placed without a matching block of their type.
        /// </summary>
        public List<InvalidSpotInfo> InvalidPhonograms { get; private set; }

        public int Count
        {
            get { return blocks.Count; }
        }

        public GridBlock this[int index]
        {
            get { return blocks[index]; }
        }

        public int IndexOf(GridBlock block)
        {
            return blocks.IndexOf(block);
        }

        public void InsertBlock(int index, GridBlock block)
        {
            blocks.Insert(index, block);
        }

        public void AddRef()
        {
            RefCount++;
        }

        public void Dispose()
        {
            RefCount--;
        }

        public IEnumerator<GridBlock> GetEnumerator()
        {
            return blocks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A spot that could not be placed in a grid block of the day: the block type and time it
        /// was planned for.
        /// </summary>
        public class InvalidSpotInfo
        {
            public InvalidSpotInfo(GridBlockType blockType, DateTime spotDate, ReferenceSet<Phonogram>.ReferenceItem spot)
            {
                BlockType = blockType;
                SpotDate = spotDate;
                Spot = spot;
            }

            public GridBlockType BlockType { get; private set; }

            public DateTime SpotDate { get; private set; }

            public ReferenceSet<Phonogram>.ReferenceItem Spot { get; private set; }
        }
    }
}
