using System;
using System.Globalization;
using Solrovan;

namespace D3API.Generic
{
    /// <summary>
    /// A setting item for one value of the value server: a display name, the value's name and a
    /// connector, written as one tab-separated line; derived items append their own fields after
    /// Index_Connector.
    /// </summary>
    public class ValueSettingItem : ISettingItem
    {
        protected const int Index_Name = 0;
        protected const int Index_ValueName = 1;
        protected const int Index_Connector = 2;

        /// <summary>
        /// The fields of the line last parsed.
        /// </summary>
        protected string[] Params = new string[0];

        public string Name { get; set; }
        public string ValueName { get; set; }
        public string Connector { get; set; }
        public bool FromVid { get; set; }

        public virtual void Parse(string text)
        {
            Parse(text, false);
        }

        /// <summary>
        /// Missing trailing fields are read as null.
        /// </summary>
        public void Parse(string text, bool from_vid)
        {
            Params = (text ?? string.Empty).Split('\t');
            Name = Field(Index_Name);
            ValueName = Field(Index_ValueName);
            Connector = Field(Index_Connector);
            FromVid = from_vid;
        }

        private string Field(int index)
        {
            return index < Params.Length && Params[index].Length > 0 ? Params[index] : null;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", Name, ValueName, Connector);
        }

        /// <summary>
        /// Reads the fields from the values "Name", "ValueName" and "Connector" of a container.
        /// </summary>
        public virtual void AppendFromContainer(IValueContainer container)
        {
            if (container == null)
                return;
            Name = GetValueText(container, "Name");
            ValueName = GetValueText(container, "ValueName");
            Connector = GetValueText(container, "Connector");
        }

        protected static string GetValueText(IValueContainer container, string name)
        {
            object value = container.GetValue(name);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies this item's fields into target_item.
        /// </summary>
        public void Copy(ValueSettingItem target_item)
        {
            target_item.Name = Name;
            target_item.ValueName = ValueName;
            target_item.Connector = Connector;
            target_item.FromVid = FromVid;
        }

        public virtual ISettingItem Clone()
        {
            return (ISettingItem) MemberwiseClone();
        }
    }
}
