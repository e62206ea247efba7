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
        /// Only the pages of the bill component: colours, mouse, keyboard, report saving.
        /// </summary>
        BillComponent
    }
}
