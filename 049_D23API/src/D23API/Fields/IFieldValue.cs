namespace D23API.Fields
{
    /// <summary>
    /// The setter exists but is documented as read-only.
    /// </summary>
    public interface IFieldValue
    {
        /// <summary>
        /// Только для чтения! Для установки значения используйте 
        /// <see cref="IRow.SetFieldValue{TValue}(string, TValue)"/>
        /// </summary>
        object Value { get; set; }
    }
}
