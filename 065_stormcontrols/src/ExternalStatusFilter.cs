using System;
using System.Collections.Generic;
using System.Globalization;

namespace storm.controls
{
    /// <summary>
    /// A filter the program sets from outside the column headers (for example the statuses chosen
    /// on a tool bar): property = value conditions, kept in the order added, and handed to the
    /// grid as one value (DataGridViewEx.UpdateExternalFilters). Serializable, as the grid saves
    /// its filters with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class ExternalStatusFilter
    {
        private readonly List<KeyValuePair<string, object>> conditions = new List<KeyValuePair<string, object>>();

        public void AddExternalFilter(string property, object value)
        {
            var condition = new KeyValuePair<string, object>(property, value);
            if (!conditions.Contains(condition))
                conditions.Add(condition);
        }

        public void RemoveExternalFilter(string property, object value)
        {
            conditions.Remove(new KeyValuePair<string, object>(property, value));
        }

        /// <summary>
        /// The conditions as a row filter expression joined by AND or OR, for example
        /// "statusId=1 OR statusId=3"; empty when there is none.
        /// </summary>
        public string GetSplitFilter(SplitType splitType)
        {
            var parts = new List<string>();
            foreach (var condition in conditions)
            {
                string value;
                if (condition.Value is string)
                    value = "'" + ((string)condition.Value).Replace("'", "''") + "'";
                else if (condition.Value is IFormattable)
                    value = ((IFormattable)condition.Value).ToString("g", NumberFormatInfo.InvariantInfo);
                else
                    value = condition.Value.ToString();
                parts.Add(condition.Key + "=" + value);
            }
            return string.Join(splitType == SplitType.OR ? " OR " : " AND ", parts.ToArray());
        }
    }
}
