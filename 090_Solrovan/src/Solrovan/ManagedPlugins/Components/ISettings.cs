/*
 * Contract for objects that write themselves to XML, load from XML for a plugin UID, and reset to
 * defaults.
 */
using System.Xml.Linq;


namespace Solrovan.ManagedPlugins.Components
{
    internal interface ISettings
    {
        XElement GetXml();
        bool SetSettings(XElement el, string pluginUID);
        void SetDefaultSettings();
    }
}
