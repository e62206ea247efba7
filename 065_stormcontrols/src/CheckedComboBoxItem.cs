/*
 * Holds a display name, an arbitrary attached object and an index for one entry, with a
 * parameterless constructor leaving all three at their defaults.
 */
namespace storm.controls
{
    public class CheckedComboBoxItem
    {
        public CheckedComboBoxItem()
        {
        }

        public CheckedComboBoxItem(string name, object item, int index)
        {
            this.name = name;
            this.item = item;
            this.index = index;
        }

        public int Index
        {
            get { return this.index; }
            set { this.index = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public object Item
        {
            get { return this.item; }
            set { this.item = value; }
        }

        /// <summary>
        /// Leaves Item out of the text, so name "Red" with index 2 gives name: 'Red', index: 2.
        /// </summary>
        public override string ToString()
        {
            return string.Format("name: '{0}', index: {1}", this.name, this.index);
        }

        private int index;
        private string name;
        private object item;
    }
}
