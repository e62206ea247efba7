/*
 * Base for a source that reads named parameter values out of input data and exposes them by name
 * through GetValue. Callers first pass the data to SetInputDate and then call SetInputParameters,
 * which a subclass implements to fill LocVals. GetValue throws until that has happened, or when a
 * name is absent. The static and user parameter lists together form AllParameters, and assigning
 * UserParameters raises ParametersChange. Settings round-trip through a Source XML element, and
 * Clone copies the lists deeply but shares Data and Parameters.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using Solrovan.Base;


namespace Solrovan.ManagedPlugins.Components.ParametersParser
{
    internal abstract class ParametersSource: IVariablesContext, ICloneable, ISettings
    {
        #region Public properties

        public string Id { get; protected set; }

        public string SourceTypeName { get; set; }

        public string Name { get; set; }

        public string ParametersPath { get; set; }

        public bool IsStatic { get; set; }
        
        public int ParametersCount { get; set; }

        /// <summary>
        /// Builds a new list on each call, static parameters first, so adding to the result changes
        /// neither list.
        /// </summary>
        public List<BaseParameter> AllParameters
        {
            get
            {
                List<BaseParameter> retval = new List<BaseParameter>();
                retval.AddRange(StaticParameters);
                retval.AddRange(UserParameters);
                return retval;
            }
        }
        public List<BaseParameter> StaticParameters { get; set; }
        /// <summary>
        /// Only assigning a new list raises ParametersChange, with null event args; edits made
        /// inside the existing list raise nothing.
        /// </summary>
        public List<BaseParameter> UserParameters
        {
            get
            {
                return _UserParameters; 
            }
            set
            {
                _UserParameters = value;
                if (ParametersChange != null)
                    ParametersChange(this, null);
            }
        }

        #endregion

        #region Protected fields

        /// <summary>
        /// Data holds the input stored by SetInputDate; Parameters holds the last arguments given
        /// to SetInputParameters.
        /// </summary>
        protected object Data;
        protected object[] Parameters;

        protected List<BaseParameter> _UserParameters;
        /// <summary>
        /// Values keyed by name. It stays null until SetInputParameters runs, and GetValue treats
        /// that as unset.
        /// </summary>
        protected Dictionary<string, object> LocVals;

        #endregion

        #region Public methods

        public abstract void SetInputDate(object data);
        public abstract void SetInputParameters(object[] parameters, string pluginUID, bool next);

        #endregion


        #region IVariablesContext

        public event EventHandler ParametersChange;
        
        public object GetValue(string name)
        {
            if (LocVals == null || !LocVals.ContainsKey(name))
                throw new Exception("Parameter not set");

            return LocVals[name];
        }

        #endregion


        #region ISettings

        /// <summary>
        /// Writes each field as a child element under the names SetSettings reads back. IsStatic
        /// and ParametersCount are written with ToString so that bool.Parse and int.Parse can read
        /// them.
        /// </summary>
        public virtual XElement GetXml()
        {
            List<XElement> staticParameters = new List<XElement>();
            StaticParameters.ForEach(x => staticParameters.Add(x.GetXml()));
            List<XElement> userParameters = new List<XElement>();
            _UserParameters.ForEach(x => userParameters.Add(x.GetXml()));

            return new XElement("Source",
                new XElement("Id", Id),
                new XElement("SourceTypeName", SourceTypeName),
                new XElement("Name", Name),
                new XElement("ParametersPath", ParametersPath),
                new XElement("IsStatic", IsStatic.ToString()),
                new XElement("ParametersCount", ParametersCount.ToString()),
                new XElement("StaticParameters", staticParameters),
                new XElement("UserParameters", userParameters)
            );
        }

        /// <summary>
        /// Reads every child element by name. A missing element makes Element return null, and the
        /// Value access then throws for the caller to handle. Both parameter lists are rebuilt from
        /// scratch, and _UserParameters is set directly, so ParametersChange is not raised.
        /// </summary>
        public virtual bool SetSettings(XElement el, string pluginUID)
        {
            if (el == null)
            {
                throw new ArgumentNullException("Source settings are not set.");
            }

            Id = el.Element("Id").Value;
            SourceTypeName = el.Element("SourceTypeName").Value;
            Name = el.Element("Name").Value;
            ParametersPath = el.Element("ParametersPath").Value;
            IsStatic = bool.Parse(el.Element("IsStatic").Value);
            ParametersCount = int.Parse(el.Element("ParametersCount").Value);

            StaticParameters = new List<BaseParameter>();
            foreach (XElement item in el.Element("StaticParameters").Elements())
            {
                StaticParameters.Add(new BaseParameter(item, pluginUID));
            }
            _UserParameters = new List<BaseParameter>();
            foreach (XElement item in el.Element("UserParameters").Elements())
            {
                _UserParameters.Add(new BaseParameter(item, pluginUID));
            }
            
            return true;
        }

        /// <summary>
        /// Id takes a new value from MPluginsCommon.ShortId. The lists are set through their
        /// fields, so no change event fires.
        /// </summary>
        public virtual void SetDefaultSettings()
        {
            Id = MPluginsCommon.ShortId();
            SourceTypeName = String.Empty;
            Name = String.Empty;
            ParametersPath = String.Empty;
            IsStatic = false;
            ParametersCount = 0;
            StaticParameters = new List<BaseParameter>();
            _UserParameters = new List<BaseParameter>();
        }

        #endregion


        #region ICloneable

        public virtual object Clone()
        {
            // Creates the runtime type through its parameterless constructor, so every subclass
            // needs one; the setup that constructor does is then overwritten field by field.
            ParametersSource retval = (ParametersSource)System.Activator.CreateInstance(this.GetType());
            retval.Id = Id;
            retval.SourceTypeName = SourceTypeName;
            retval.Name = Name;
            retval.ParametersPath = ParametersPath;
            retval.IsStatic = IsStatic;
            retval.ParametersCount = ParametersCount;

            retval.StaticParameters = new List<BaseParameter>();
            StaticParameters.ForEach(x => retval.StaticParameters.Add((BaseParameter)x.Clone()));
            retval._UserParameters = new List<BaseParameter>();
            _UserParameters.ForEach(x => retval._UserParameters.Add((BaseParameter)x.Clone()));

            // Data and Parameters are shared by reference with the clone, not copied.
            retval.Data = Data;
            retval.Parameters = Parameters;

            // The clone gets its own dictionary holding the same entries, so adding to one
            // dictionary leaves the other unchanged; the values themselves are shared.
            retval.LocVals = null;
            if (LocVals != null)
            {
                retval.LocVals = new Dictionary<string, object>();
                foreach (var item in LocVals)
                {
                    retval.LocVals.Add(item.Key, item.Value);
                }
            }
            
            return retval;
        }

        #endregion

    }
}
