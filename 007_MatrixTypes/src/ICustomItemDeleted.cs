namespace MatrixTypes
{
    /// <summary>
    /// An item the matrix reports as deleted.
    /// </summary>
    public interface ICustomItemDeleted
    {
        bool Deleted
        {
            get;
        }
    }
}
