namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Edit transaction of a block: BeginEdit, then changes, then EndEdit to commit or CancelEdit
    /// (see BlockEditSession).
    /// </summary>
    public interface IScheduleBlockEditable
    {
        /// <summary>
        /// Returns false when the block cannot be edited now.
        /// </summary>
        bool BeginEdit(FileEditInfo info);
        void EndEdit();
        void CancelEdit();
        bool IsEdit();
        /// <summary>
        /// Inserts elem with the id in_block_id before the element before_elem_id (an unknown id
        /// inserts it at the end). An in_block_id already in the block is refused.
        /// </summary>
        void InsertElement(IMediaElem elem, uint before_elem_id, uint in_block_id);
        /// <summary>
        /// The same, with a new id given by the host.
        /// </summary>
        void InsertElement(IMediaElem elem, uint before_elem_id);
        void RemoveElement(uint mediaElemId);
    }
}
