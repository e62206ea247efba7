/*
 * Pairs a sequence of attribute values with one selected attribute value.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel.GridCells
{
    public class ColorConflict
    {
        public IEnumerable<int> AttributeValues;

        public int SelectedAttributeValue;
    }
}
