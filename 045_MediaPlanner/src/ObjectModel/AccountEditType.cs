namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Тип редактирования счетов для данного медиаплана
    /// </summary>
    public enum AccountEditType
    {
        /// <summary>
        /// Редактирование вручную
        /// </summary>
        Manual,

        /// <summary>
        /// Редактирование по расписанию
        /// </summary>
        Auto
    }
}
