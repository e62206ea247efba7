namespace Solrovan
{
    /// <summary>
    /// Redeclares UID with a setter, hiding IUnique's read-only UID.
    /// </summary>
    public interface IUid : IUnique
    {
        string UID { get; set; }
    }
}
