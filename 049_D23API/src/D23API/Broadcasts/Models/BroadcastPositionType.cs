namespace D23API.Broadcasts.Models
{
    /// <summary>
    /// Template is the default value (0); Release marks actual aired positions.
    /// </summary>
    public enum BroadcastPositionType
    {
        /// <summary>
        /// Позиция из шаблона редактора
        /// </summary>
        Template,

        /// <summary>
        /// Позиция созданная из сетки вещания
        /// </summary>
        TemplateFromGrids,

        /// <summary>
        /// Фактический релиз трансляции
        /// </summary>
        Release
    }
}
