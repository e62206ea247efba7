/*
 * One data row: a fixed-size array of fields, all initially null.
 */
namespace LoudnessComponent.Controls.Detail
{
    public class Row
    {
        public FieldInfo[] Fields { get; private set; }


        public Row(int column_count)
        {
            Fields = new FieldInfo[column_count];
        }
    }
}
