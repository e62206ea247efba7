namespace MatrixTypes
{
    /// <summary>
    /// An item that loads from, removes from and saves to the matrix exchange's containers (019's
    /// macros, schedule templates and modifiers).
    /// </summary>
    public interface IDefaultItemEvent : IDefaultItemLoadEvent, IDefaultItemRemoveEvent, IDefaultItemSaveEvent
    {
    }
}
