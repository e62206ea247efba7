using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Filterable text column that draws, left of the text, the image of ImagePairs whose ImageId
    /// equals the row's value in the ImageIdDataSource column.
    /// </summary>
    public class DataGridViewImagedColumn : DataGridViewTextBoxColumnEx
    {
        public DataGridViewImagedColumn()
        {
            CellTemplate = new DataGridViewImagedCell();
            ImagePairs = new List<ImageViewPair>();
        }

        /// <summary>Name of the column (or data property) holding the image id of a row.</summary>
        public string ImageIdDataSource { get; set; }

        public List<ImageViewPair> ImagePairs { get; set; }

        public override object Clone()
        {
            var column = (DataGridViewImagedColumn)base.Clone();
            column.ImageIdDataSource = ImageIdDataSource;
            column.ImagePairs = ImagePairs;
            return column;
        }

        internal Image FindImage(DataGridViewRow row)
        {
            if (string.IsNullOrEmpty(ImageIdDataSource) || ImagePairs == null)
                return null;
            object id = null;
            if (DataGridView.Columns.Contains(ImageIdDataSource))
                id = row.Cells[ImageIdDataSource].Value;
            else
            {
                var view = row.DataBoundItem as System.ComponentModel.ICustomTypeDescriptor;
                var property = view?.GetProperties()[ImageIdDataSource];
                id = property?.GetValue(row.DataBoundItem);
            }
            if (id == null || id is System.DBNull)
                return null;
            int imageId = System.Convert.ToInt32(id);
            foreach (ImageViewPair pair in ImagePairs)
                if (pair.ImageId == imageId)
                    return pair.Image;
            return null;
        }
    }
}
