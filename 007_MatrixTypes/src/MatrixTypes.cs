namespace MatrixTypes
{
    /// <summary>
    /// Type values stored as numbers; any new member also needs a case in Matrix.Load.
    /// </summary>
    public enum MatrixTypes
    {
        Axia = 0,
        Synapse = 1,
        // Spellings and types of the newer MatrixTypes that 001 and 019 use.
        AxiaMatrix = Axia,
        Encoder = 2,
        MVG = 3,
        DVG = 4,
    }
}
