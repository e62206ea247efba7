namespace Solrovan.ExtProperty
{
    /// <summary>
    /// Property bag that plug-ins attach to a media item (IMediaElem.DynamicData); a missing key
    /// reads as null.
    /// </summary>
    public interface IExtPropertyContainer
    {
        object GetProperty(string index);
        void SetProperty(string index, object value);
    }
}
