/*
 * Virtual line values; the read-only suffixes are appended to MatrixId to form pin ids.
 */
namespace MatrixConfigurator.Model
{
    public interface IVirtualLine
    {
        string MatrixId { get; set; }
        string Name { get; set; }
        bool Cue { get; set; }
        string SuffixIn { get; }
        string SuffixOut { get; }
    }
}
