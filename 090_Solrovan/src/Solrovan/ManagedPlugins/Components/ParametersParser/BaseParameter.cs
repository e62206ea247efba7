/*
 * Holds one named parameter (an Id, a display Name, a Path and a value type) and moves it to and
 * from a ParameterSettings XML element. SetSettings reads the same child elements that GetXml
 * writes. On any read failure it logs the error and falls back to SetDefaultSettings, so a
 * half-read element never survives. The parameterless and XML constructors rely on these two
 * methods, while the three-argument constructor builds a parameter in code with a new short Id.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    internal class BaseParameter : ISettings, ICloneable
    {
        #region EventParameterBase

        public string Id { get; protected set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public MPluginsCommon.ValContValueType ValueType { get; set; }

        #region ISettings

        public BaseParameter(XElement el, string pluginUid)
        {
            this.SetSettings(el, pluginUid);
        }

        public BaseParameter()
        {
            this.SetDefaultSettings();
        }

        public BaseParameter(string name, string path, MPluginsCommon.ValContValueType type)
        {
            this.Id = MPluginsCommon.ShortId();
            this.Name = name;
            this.Path = path;
            this.ValueType = type;
        }

        public XElement GetXml()
        {
            return new XElement("ParameterSettings",
                new XElement("Id", this.Id),
                new XElement("Name", this.Name),
                new XElement("Path", this.Path),
                new XElement("ValueType", this.ValueType.ToString())
                );
        }

        /// <summary>
        /// Returns false instead of throwing. A missing child element makes Element return null, so
        /// reading Value throws, and a ValueType name that is not an enum member also throws. Both
        /// cases land in the catch, where any fields already assigned are overwritten by defaults.
        /// </summary>
        public bool SetSettings(XElement el, string pluginUID)
        {
            try {
                if (el == null) {
                    throw new ArgumentNullException("Plugin settings are not set.");
                }

                this.Id = el.Element("Id").Value;
                this.Name = el.Element("Name").Value;
                this.Path = el.Element("Path").Value;
                this.ValueType = (MPluginsCommon.ValContValueType)Enum.Parse(typeof(MPluginsCommon.ValContValueType), el.Element("ValueType").Value);

                return true;
            }
            catch (Exception ex) {
                MPluginsCommon.ParseSettingsError(pluginUID, ex);

                this.SetDefaultSettings();

                return false;
            }
        }

        public void SetDefaultSettings()
        {
            this.Id = MPluginsCommon.ShortId();
            this.Name = "";
            this.Path = "";
            this.ValueType = MPluginsCommon.ValContValueType.String;
        }

        #endregion ISettings

        /// <summary>
        /// The copy is created through the parameterless constructor, so it carries a fresh Id from
        /// SetDefaultSettings rather than this parameter's Id.
        /// </summary>
        public object Clone()
        {
            return new BaseParameter
            {
                Name = this.Name,
                Path = this.Path,
                ValueType = this.ValueType,
            };
        }

        #endregion EventParameterBase
    }

}
