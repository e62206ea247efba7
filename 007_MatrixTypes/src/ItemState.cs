namespace MatrixTypes
{
    /// <summary>
    /// The request an item is waiting for; None when it is not being changed.
    /// </summary>
    public enum ItemState
    {
        None,
        Creating,
        Updating,
        Removing,
        Executing,
    }
}
