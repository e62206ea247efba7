/*
 * Parameter source that reads values from an XDocument. ParametersPath is a format string: its
 * placeholders are filled with the input parameters to form an XPath that selects one element. It
 * can then move on to the next sibling ELEM with the same FONO_INFO/Type. Each parameter is read
 * by its slash-separated child path and converted according to the element's dt attribute. Results
 * are stored in LocVals under Name.ParamName for GetValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using System.Xml.XPath;


namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    internal class ScheduleParametersSource : ParametersSource
    {
        #region Constructors

        public ScheduleParametersSource()
        {
            SetDefaultSettings();
        }

        /// <summary>
        /// Skips SetDefaultSettings because SetSettings falls back to the defaults on its own if
        /// parsing fails.
        /// </summary>
        public ScheduleParametersSource(XElement el, string pluginUID)
        {
            SetSettings(el, pluginUID);
        }

        /// <summary>
        /// Starts from the defaults so that Id and both parameter lists exist, then overrides the
        /// descriptive fields; parCount fixes how many arguments SetInputParameters will accept.
        /// </summary>
        public ScheduleParametersSource(string sourceType, string name, string parametersPath, int parCount, bool isStetic)
        {
            SetDefaultSettings();
            SourceTypeName = sourceType;
            Name = name;
            ParametersPath = parametersPath;
            ParametersCount = parCount;
            IsStatic = isStetic;
        }

        #endregion


        #region Inherited methods
        
        /// <summary>
        /// Only an XDocument is accepted, because SetInputParameters casts Data to one.
        /// </summary>
        public override void SetInputDate(object data)
        {
            if (data == null || !(data is XDocument))
                throw new ArgumentException();

            Data = data;
        }

        /// <summary>
        /// Must follow SetInputDate and needs exactly ParametersCount arguments. LocVals is
        /// replaced before the lookup, so if no element is found, GetValue throws for every name.
        /// Example: with ParametersPath "//ELEM[ID='{0}']" and parameters {"7"}, the element
        /// selected is //ELEM[ID='7'].
        /// </summary>
        public override void SetInputParameters(object[] parameters, string pluginUID, bool next)
        {
            if (parameters == null || parameters.Length != ParametersCount)
                throw new ArgumentException();

            Parameters = parameters;
            LocVals = new Dictionary<string, object>();
            string path = string.Format(ParametersPath, Parameters);
            XElement tempXml = ((XDocument)Data).XPathSelectElement(path);

            if (tempXml == null)
                return;

            // With next set, the search moves to the first later sibling ELEM whose FONO_INFO/Type
            // text matches; an absent Type is compared as the empty string.
            if (next)
            {
                XElement XelemType = tempXml.XPathSelectElement("FONO_INFO/Type");
                string type = "";
                if (XelemType != null)
                    type = XelemType.Value.ToString();
                tempXml = tempXml.XPathSelectElement(String.Format("following-sibling::ELEM[FONO_INFO/Type='{0}']", type));
            }

            if (tempXml == null)
                return;

            // Keys are prefixed with the source Name, so source "Sched" with parameter "Time"
            // gives "Sched.Time". If the same name appears twice across the two lists,
            // Dictionary.Add throws.
            foreach (BaseParameter param in AllParameters)
            {
                LocVals.Add(Name + "." + param.Name, GetVal(tempXml, param, pluginUID));
            }
        }

        #endregion


        #region Private methods
        
        private object GetVal(XElement tempXml, BaseParameter param, string pluginUID)
        {
            try
            {
                object retval = null;

                // Each segment names a direct child. For "A/B/C", the code steps into A and then
                // B, and C is the value element. A missing intermediate element leaves tempXml
                // null, so the next Element call throws and control goes to the catch.
                string[] pathParts = param.Path.Split('/');
                for (int i = 0; i < pathParts.Length - 1; i++ )
	            {
                    tempXml = tempXml.Element(pathParts[i]);
	            }

                XElement valXml = tempXml.Element(pathParts[pathParts.Length - 1]);
                
                string valStr = "";
                if (valXml != null)
                {
                    valStr = valXml.Value;
                    // Without a dt attribute, the text is returned as a string.
                    if (valXml.Attribute("dt") == null)
                        return valStr;

                    string valType = valXml.Attribute("dt").Value;
                    switch (valType)
                    {
                        case "s": return valStr;
                        // Both i4 and i8 are parsed with UInt32.Parse, so negative or out-of-range
                        // text throws and goes to the catch.
                        case "i4": retval = UInt32.Parse(valStr); break;
                        case "i8": retval = UInt32.Parse(valStr); break;
                        // Uses the invariant culture, so the decimal separator must be a dot.
                        case "d":  retval = Double.Parse(valStr, CultureInfo.InvariantCulture); break;
                        case "f":  retval = Double.Parse(valStr, CultureInfo.InvariantCulture); break;
                        // An unknown dt value throws; it is logged and the fallback value is
                        // returned.
                        default: throw new Exception("Incorrect value type (" + valType + ")");
                    }
                    return retval;
                }
            }
            catch (Exception ex)
            {
                MPluginsCommon.Error(pluginUID, "Parameter value faind exception.", ex);
            }
            // Reached after a logged failure or when the value element is missing: String-typed
            // parameters get an empty string and all others get null.
            return (param.ValueType == MPluginsCommon.ValContValueType.String) ? "" : (object)null;
        }

        #endregion


        #region ISettings

        public override XElement GetXml()
        {
            return base.GetXml();
        }

        /// <summary>
        /// Any exception from the base parsing is logged, and the source is reset to the defaults,
        /// returning false instead of throwing.
        /// </summary>
        public override bool SetSettings(XElement el, string pluginUID)
        {
            try
            {
                base.SetSettings(el, pluginUID);
            return true;
            }
            catch (Exception ex)
            {
                MPluginsCommon.ParseSettingsError(pluginUID, ex);
                SetDefaultSettings();
                return false;
            }
        }

        public override void SetDefaultSettings()
        {
            base.SetDefaultSettings();
        }

        #endregion


        #region ICloneable

        public override object Clone()
        {
            return base.Clone();
        }

        #endregion
        
    }
}
