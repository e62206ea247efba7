namespace MatrixTypes
{
    /// <summary>
    /// Marks an item event of its own kind (019's MacrosItem); callers use no member of it.
    /// </summary>
    public interface ISpecifyItemEvent
    {
    }
}
