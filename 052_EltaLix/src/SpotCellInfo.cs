/*
 * Links a grid block to the spot placed in it and to its live number, and works out a month key
 * from the block's date.
 */
using MediaPlanner.ObjectModel;

namespace EltaLix
{
    public class SpotCellInfo
    {
        #region Properties

        public GridBlock Block { get; set; }

        public ReferenceSet<Phonogram>.ReferenceItem Spot { get; set; }

        public string LiveNumber { get; set; }

        public int MonthOrder
        {
            get;
            private set;
        }

        #endregion

        #region Constructors
        
        public SpotCellInfo(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem spot, string live_number)
        {
            Block = block;
            Spot = spot;
            LiveNumber = live_number;
            // Year × 12 + month, so December of year Y and January of Y+1 differ by one. The block
            // must not be null.
            MonthOrder = block.Date.Year * 12 + block.Date.Month;
        }
        #endregion
    }
}
