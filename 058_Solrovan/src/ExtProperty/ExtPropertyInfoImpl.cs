namespace Solrovan.ExtProperty
{
    /// <summary>
    /// A plain extended property description, set by the provider that offers it (020's
    /// AnalizerFields).
    /// </summary>
    public class ExtPropertyInfoImpl : IExtPropertyInfo
    {
        public string UID { get; set; }
        public string UserName { get; set; }
    }
}
