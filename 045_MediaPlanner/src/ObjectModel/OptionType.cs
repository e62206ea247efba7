namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Local or common scope for an option.
    /// </summary>
    public enum OptionType
    {
        /// <summary>
        /// Локальная
        /// </summary>
        Local,

        /// <summary>
        /// Общая
        /// </summary>
        Common,

        /// <summary>
        /// The local pages only, as the options list names that mode.
        /// </summary>
        BillComponent = Local
    }
}
