using System.Xml;

namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// Arguments of a block handler that read the old presets' XML (an element of the preset).
    /// </summary>
    public interface IXmlStringSerializer
    {
        void FromXml(XmlNode xmlNode);
    }
}
