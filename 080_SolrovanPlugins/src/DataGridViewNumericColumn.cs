namespace System.Windows.Forms
{
    /// <summary>
    /// Grid column of numbers for the indicator window's settings grid: the limits and step an
    /// editor of the column keeps, and DecimalPlaces, which sets how the cells show the number.
    /// </summary>
    public class DataGridViewNumericColumn : DataGridViewTextBoxColumn
    {
        private int decimalPlaces;

        public DataGridViewNumericColumn()
        {
            DecimalPlaces = 0;
        }

        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set
            {
                decimalPlaces = value;
                DefaultCellStyle.Format = "F" + value;
            }
        }

        public decimal Increment { get; set; }

        public decimal Maximum { get; set; }

        public decimal Minimum { get; set; }
    }
}
