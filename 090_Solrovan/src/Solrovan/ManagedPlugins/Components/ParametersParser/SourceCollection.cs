/*
 * Holds a plugin's parameter sources and the factories that build them. The defaults register the
 * schedule and event factories. The parameterless constructor then asks each factory for its
 * sources, while the XML constructor rebuilds sources from saved Source elements, matching each
 * one to a factory by SourceTypeName. Settings that fail to parse are logged and replaced by the
 * factories' sources.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;


namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    internal class SourceCollection: ISettings
    {
        #region Public properties

        public List<ParametersSource> Sources { get; set; }
        public List<ISourceFactory> Factories { get; set; }

        #endregion        

        #region Constructors

        public SourceCollection()
        {
            SetDefaultSettings();
            CreateSources();
        }

        /// <summary>
        /// SetDefaultSettings must run first so that Factories exists when SetSettings looks types
        /// up.
        /// </summary>
        public SourceCollection(XElement el, string pluginUID)
        {
            SetDefaultSettings();
            SetSettings(el, pluginUID);
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Appends to Sources without clearing it, so calling this twice duplicates the entries.
        /// </summary>
        public void CreateSources()
        {
            Factories.ForEach(x => Sources.AddRange(x.CreateSources()));
        }

        #endregion


        #region ISettings
        
        /// <summary>
        /// Wraps each source's Source element in a single Sources element, the shape SetSettings
        /// reads back.
        /// </summary>
        public XElement GetXml()
        {
            List<XElement> sources = new List<XElement>();
            Sources.ForEach(x => sources.Add(x.GetXml()));

            return new XElement("Sources", sources);
        }

        /// <summary>
        /// Elements with an unknown type name are skipped silently, as are those for which the
        /// factory returns null. A missing SourceTypeName element throws and takes the reset path.
        /// </summary>
        public bool SetSettings(XElement el, string pluginUID)
        {
            try
            {
                if (el == null)
                    throw new ArgumentNullException("ParametersSources settings are not set.");

                foreach (XElement item in el.Elements())
                {
                    XElement sourceTypeXml = item.Element("SourceTypeName");
                    string sourceType = sourceTypeXml.Value;
                    ISourceFactory factory = Factories.Find(x => x.SourceTypeName == sourceType);
                    if (factory != null)
                    {
                        ParametersSource source = factory.CreateSource(item, pluginUID);
                        if (source != null)
                            Sources.Add(source);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // SetDefaultSettings replaces both lists, which drops any sources added before the
                // failure; the factories' own sources are loaded after that.
                MPluginsCommon.ParseSettingsError(pluginUID, ex);
                SetDefaultSettings();
                CreateSources();
                return false;
            }
        }

        public void SetDefaultSettings()
        {
            Factories = new List<ISourceFactory>();
            Sources = new List<ParametersSource>();

            Factories.Add(new ScheduleParametersSourceFactory());
            Factories.Add(new EventParametersSourceFactory());
        }

        #endregion
        
    }
}
