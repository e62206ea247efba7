/*
 * Supports parameter sources of type Event. The factory reports the type name, offers no
 * predefined sources, and builds a source from XML, returning null when its settings cannot be
 * read. An EventParametersSource is fed in two steps: SetInputDate stores an IValueContainer, then
 * SetInputParameters fills ParametersPath with the given values and finds that node. It then reads
 * each parameter's Path from that node into LocVals, keyed as source name, a dot, and parameter
 * name. Its XML, defaults and clone extend the base ones with EventType and EventSender.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    #region EventParametersParser

    internal class EventParametersSourceFactory : ISourceFactory
    {
        public string SourceTypeName
        {
            get { return "Event"; }
        }

        /// <summary>
        /// No predefined Event sources, unlike the Schedule factory, which returns two.
        /// </summary>
        public List<ParametersSource> CreateSources()
        {
            return new List<ParametersSource>();
        }

        public ParametersSource CreateSource(XElement el, string pluginsUID)
        {
            EventParametersSource src = new EventParametersSource();

            if (src.SetSettings(el, pluginsUID))
            {
                return src;
            }

            return null;
        }
    }

    internal class EventParametersSource : ParametersSource
    {
        public string EventType { get; set; }
        public string EventSender { get; set; }

        public EventParametersSource()
        {
            this.SetDefaultSettings();
        }

        public EventParametersSource(XElement el, string pluginUid)
        {
            this.SetSettings(el, pluginUid);
        }

        public EventParametersSource(string sourceType, string name,
            string eventType, string parametersPath, int parCount, bool isStetic)
        {
            // Defaults are set first so that fields not listed here start from SetDefaultSettings;
            // the arguments then overwrite the rest.
            this.SetDefaultSettings();
            this.SourceTypeName = sourceType;
            this.Name = name;
            this.EventType = eventType;
            this.ParametersPath = parametersPath;
            this.ParametersCount = parCount;
            this.IsStatic = isStetic;
        }

        public override void SetInputDate(object data)
        {
            // Only an IValueContainer is accepted, because SetInputParameters casts Data to that
            // type.
            if (data == null || !(data is IValueContainer)) {
                throw new ArgumentException();
            }

            this.Data = data;
        }

        /// <summary>
        /// SetInputDate must run first, since Data is cast and searched here, and the number of
        /// parameters must equal ParametersCount. For example, a ParametersPath of
        /// BLK_LIST/root[FileName="{0}"] with parameters {"a.blk"} is searched as
        /// BLK_LIST/root[FileName="a.blk"]. An empty path reads from the stored node itself.
        /// </summary>
        public override void SetInputParameters(object[] parameters, string pluginUID, bool next)
        {
            if (parameters == null || parameters.Length != this.ParametersCount) {
                throw new ArgumentException();
            }

            this.Parameters = parameters;
            this.LocVals = new Dictionary<string, object>();

            IValueContainer tempNode = (IValueContainer)this.Data;
            if (!string.IsNullOrEmpty(this.ParametersPath)) {
                tempNode = tempNode.FindNode(string.Format(this.ParametersPath, this.Parameters));
            }

            // If the node is not found, LocVals stays empty. Otherwise each parameter adds a key
            // such as Element.Artist, and GetVal gives null for a path whose lookup throws.
            // Dictionary.Add throws if two parameters share a name.
            if (tempNode != null) {
                foreach (BaseParameter par in this.AllParameters) {
                    this.LocVals.Add(this.Name + "." + par.Name, this.GetVal(tempNode, par, pluginUID));
                }
            }
        }

        private object GetVal(IValueContainer tempNode, BaseParameter param, string pluginUID)
        {
            try { return tempNode.GetValue(param.Path); }
            catch (Exception ex) {
                MPluginsCommon.Error(pluginUID, "Parameter value faind exception.", ex);
            }
            return null;
        }

        public object GetValue(string name)
        {
            return base.GetValue(name);
        }

        #region ISettings

        /// <summary>
        /// Adds EventType and EventSender, which SetSettings needs, to the base elements.
        /// </summary>
        public override XElement GetXml()
        {
            XElement res = base.GetXml();

            res.Add(
                new XElement("EventType", EventType),
                new XElement("EventSender", EventSender)
                );

            return res;
        }

        public bool SetSettings(XElement el, string pluginUID)
        {
            try {
                // The base result is not checked. Reading EventType and EventSender still runs
                // against the same element, and a missing element throws into the catch, which
                // resets everything through the overridden SetDefaultSettings.
                base.SetSettings(el, pluginUID);

                this.EventType = el.Element("EventType").Value;
                this.EventSender = el.Element("EventSender").Value;

                return true;
            }
            catch (Exception ex) {
                MPluginsCommon.ParseSettingsError(pluginUID, ex);

                SetDefaultSettings();

                return false;
            }
        }

        public override void SetDefaultSettings()
        {
            base.SetDefaultSettings();
            this.EventType = string.Empty;
            this.EventSender = string.Empty;
        }

        public override object Clone()
        {
            EventParametersSource res = (EventParametersSource)base.Clone();

            res.EventType = this.EventType;
            res.EventSender = this.EventSender;

            return res;
        }

        #endregion ISettings

    }

    #endregion EventParametersParser
}
