namespace Solrovan
{
    /// <summary>
    /// This interface defines a basic mechanism for a rendering 
    /// implementing classes to XML and visa-versa.
    /// </summary>
    public interface IXmlSerialize
    {
        /// <summary>
        /// This method renders the all values of the current object
        /// into the string representation of the XML document.
        /// </summary>
        /// <returns>XML string</returns>
        string SaveToXmlStr();

        /// <summary>
        /// This method loads the all values of the current object from
        /// the string representation of the XML document.
        /// </summary>
        /// <param name="str">XML string</param>
        /// <returns>Returns true if XML was correctly parsed, false otherwise.</returns>
        bool LoadFromXmlStr(string str);
    }
}
