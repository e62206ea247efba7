namespace Solrovan
{
    /// <summary>
    /// Mood of a music item (IMediaElem.Mood), stored as int. Callers only map their own names to
    /// values, so no member is named.
    /// </summary>
    public enum Mood
    {
    }
}
