/*
 * Serializable setting for one horizontal advertising grid column: which column it is, whether it
 * shows, and its sort position. The vertical column class has the same shape for the other
 * orientation.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    [Serializable]
    public class AdvertisingHorizontalGridColumn : IAdvertisingGridColumn
    {
        HorizontalGridColumn gridColumnType;
        /// <summary>
        /// Columns are visible unless a caller turns them off.
        /// </summary>
        bool visible = true;

        public AdvertisingHorizontalGridColumn() { }

        public AdvertisingHorizontalGridColumn(HorizontalGridColumn colType, bool visible)
        {
            gridColumnType = colType;
            this.visible = visible;
        }

        #region IAdvertisingGridColumn Members

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public HorizontalGridColumn GridColumnType { 
            get { return gridColumnType; }
            set { gridColumnType = value; }
        }

        /// <summary>
        /// Gives the column enum's underlying integer value, for code that works through
        /// IAdvertisingGridColumn without knowing the enum type.
        /// </summary>
        public int GridColumnTypeInt
        {
            get
            {
                return (int)this.gridColumnType;
            }
        }

        /// <summary>
        /// Stays 0 until a caller assigns an order.
        /// </summary>
        int sortOrder;

        public int SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }

        #endregion
    }
}
