namespace MatrixTypes
{
    /// <summary>
    /// The "2" set of IDefaultItemEvent: removes from a container and returns the node it saves to
    /// (019's task actions).
    /// </summary>
    public interface IDefaultItemEvent2 : IDefaultItemLoadEvent, IDefaultItemRemoveEvent2, IDefaultItemSaveEvent2
    {
    }
}
