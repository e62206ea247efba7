namespace Solrovan.Practices.Prism.Extender.ICSharpCodeTreeView
{
    /// <summary>
    /// Состояние узла.
    /// </summary>
    public enum NodeState
    {
        /// <summary>
        /// Статус того что нода Добавлена
        /// </summary>
        Inserted,

        /// <summary>
        /// Статус того что Нода Обновлена
        /// </summary>
        Updated,

        /// <summary>
        /// Статус того что нода Выкинута
        /// </summary>
        Deleted,

        /// <summary>
        /// Статус того что Нода не отредактирована
        /// </summary>
        NotChanged
    }
}
