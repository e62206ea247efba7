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
        NotChanged,

        /// <summary>
        /// A root left without children (076's filter tree)
        /// </summary>
        EmptyRoot,

        // Names 076 uses for the same states. Its Unchanged is the state UpdateParentState gives a
        // node whose subtree changed (076 runs its filter tree while the root is in it, and
        // SetChildStateNotChanged takes the tree out of it once the filter is applied).
        New = Inserted,
        Removed = Deleted,
        Unchanged = Updated,
    }
}
