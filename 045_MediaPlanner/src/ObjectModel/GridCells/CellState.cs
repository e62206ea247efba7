namespace MediaPlanner.ObjectModel.GridCells
{
    /// <summary>
    /// Состояние ячеки
    /// </summary>
    public enum CellState
    {
        /// <summary>
        /// Не доступно к внесению сюжетов
        /// </summary>
        Disabled,

        /// <summary>
        /// Доступно к внесению сюжетов
        /// </summary>
        Empty,

        /// <summary>
        /// Закрыт для внесения сюжетов
        /// </summary>
        Closed = Disabled
    }
}
