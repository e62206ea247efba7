namespace MatrixTypes
{
    /// <summary>
    /// Type values stored as numbers; any new member also needs a case in Matrix.Load.
    /// </summary>
    public enum MatrixTypes
    {
        Axia = 0,
        Synapse = 1,
    }
}
