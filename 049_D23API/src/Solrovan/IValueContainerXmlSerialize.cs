namespace Solrovan
{
    /// <summary>
    /// A value container that can also be rendered to and loaded from XML.
    /// </summary>
    public interface IValueContainerXmlSerialize : IValueContainer, IXmlSerialize
    {
    }
}
