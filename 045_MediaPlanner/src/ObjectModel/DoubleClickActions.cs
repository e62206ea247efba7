namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Действия на двойное нажатие мыши
    /// </summary>
    public enum DoubleClickActions
    {
        /// <summary>
        /// Нет действия
        /// </summary>
        NoneAction,

        /// <summary>
        /// Прослушать спот
        /// </summary>
        SpotPlayAction,
        
        /// <summary>
        /// Редактратровать спот
        /// </summary>
        SpotPropertyAction,

        /// <summary>
        /// Добавить сюжет
        /// </summary>
        AddSpotAction,

        /// <summary>
        /// Открыть медаиплан
        /// </summary>
        OpenMediaplanAction
    }
}
