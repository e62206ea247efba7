namespace Solrovan.SolrovanMedia
{
    /// <summary>
    /// One defect that a detector found, with where it is and how long it lasts.
    /// </summary>
    public interface IDmSampleDetectDefect
    {
        EDmSampleDetectResult Result { get; }
        string Description { get; }
        DmTime Position { get; }
        DmTime Duration { get; }
    }
}
