namespace Solrovan.ExtProperty
{
    /// <summary>
    /// One extended property of a media item that a provider offers: its id (UID) and the name
    /// the host shows for it.
    /// </summary>
    public interface IExtPropertyInfo : IUnique
    {
        string UserName { get; }
    }
}
