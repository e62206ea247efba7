using Solrovan.Events;

namespace MatrixTypes
{
    /// <summary>
    /// An item the matrix can create, update, remove and execute by request (019's presets and macros).
    /// </summary>
    public interface IItemEvent : IDefaultItemSaveEvent, IDefaultItemRemoveEvent
    {
        void Execute( IEvent evt );
    }
}
