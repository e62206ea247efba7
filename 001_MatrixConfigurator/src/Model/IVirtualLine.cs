namespace MatrixConfigurator.Model
{
    /// <summary>
    /// Pin ids are built as MatrixId plus SuffixIn or SuffixOut.
    /// </summary>
    public interface IVirtualLine
    {
        string MatrixId { get; set; }
        string Name { get; set; }
        bool Cue { get; set; }
        string SuffixIn { get; }
        string SuffixOut { get; }
    }
}
