namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Host block type names as 008 uses them; the same values as BlockType.
    /// </summary>
    public enum BlockTypes
    {
        BLOCK_TYPE_COMM = BlockType.Commercial,
    }
}
