namespace Solrovan
{
    /// <summary>
    /// Tempo at the start or end of a music item (IMediaElem.TempoStart/TempoEnd), stored as int.
    /// Callers only map their own names to values, so no member is named.
    /// </summary>
    public enum Tempo
    {
    }
}
