namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Type of a schedule block, as IScheduleBlock.Type holds it (blk.TypeOfBlock() casts it).
    /// The values are single bits: the host accepts only 1, 2, 4, 16 and 0x40000000 as block types
    /// (044 Module1 IsValidBlockType), and 064 tests block types as bits of a mask.
    /// </summary>
    public enum BlockType
    {
        Commercial = 0x00000001,
        News = 0x00000002,
        Program = 0x00000004,
        Music = 0x00000010,
        /// <summary>
        /// Not a host block type: 004 folds every type above this one into Common.
        /// </summary>
        VJ = 0x00000020,
        /// <summary>
        /// Plain block; 004 reads it as "no block type".
        /// </summary>
        Common = 0x40000000,
    }
}
