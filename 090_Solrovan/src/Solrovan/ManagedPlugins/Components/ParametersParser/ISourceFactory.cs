/*
 * Contract for factories that build parameter sources, either from a saved XML element or as a
 * default set; SourceCollection picks a factory by matching SourceTypeName.
 */
using System.Collections.Generic;
using System.Xml.Linq;


namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    internal interface ISourceFactory
    {
        string SourceTypeName { get; }
        ParametersSource CreateSource(XElement el, string pluginsUID);
        List<ParametersSource> CreateSources();
    }
}
