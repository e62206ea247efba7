namespace Solrovan
{
    /// <summary>
    /// Adds bulk and single deletion of values and nodes.
    /// </summary>
    public interface IValueContainerEditable : IValueContainer
    {
        /// <summary>
        /// Delete all values in the container
        /// </summary>
        void DeleteAllValues();

        /// <summary>
        /// Delete all nodes in the container
        /// </summary>
        void DeleteAllNodes();

        /// <summary>
        /// Delete specified node in the container
        /// </summary>
        void DeleteNode(string name);

        /// <summary>
        /// Delete specified value in the container
        /// </summary>
        void DeleteValue(string name);
    }
}
