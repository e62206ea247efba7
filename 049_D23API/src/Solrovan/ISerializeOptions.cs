namespace Solrovan
{
    /// <summary>
    /// Options passed to IVCSerializable.SaveTo; each serializer reads the options class it knows.
    /// </summary>
    public interface ISerializeOptions
    {
    }
}
