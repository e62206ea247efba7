/*
 * Defines the task's configuration: which media categories to scan and which analyzer settings to
 * apply. Categories entries serialize through their DataMember properties. ConfigurationArgs turns
 * the entries into SQL filter text, writes them and the analyzer settings into a value container,
 * and reads both back. On load, each stored settings node is matched to a registered analyzer
 * extender by the full type name of its settings, which is also the node name used when saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Solrovan;
using Solrovan.Helpers;
using Solrovan.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using D3API.Common;

namespace SchedulerMediaAnalyser.Plugin
{
    /// <summary>
    /// Categories serialization class
    /// </summary>
    [DataContract(Namespace = "solrovan.ru/SchedulerMediaAnalyser")]
    class Categories
    {
        internal Categories(MediaType mediaType, string category)
        {
            Category = category;
            SelectedMediaType = mediaType;            
        }

        public static readonly string CategoriesProperty = "Categories";

        /// <summary>
        /// This field is not a data member; it reaches storage only through SelectedMediaTypeID.
        /// </summary>
        public MediaType SelectedMediaType;
        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public bool IsRecursive { get; set; }

        [DataMember]
        public int SelectedMediaTypeID
        {
            get { return (int)SelectedMediaType; }
            // Values outside MediaType are ignored, which leaves the previous type in place rather
            // than failing the load.
            set
            {
                if (Enum.IsDefined(typeof(MediaType), value))
                    SelectedMediaType = (MediaType)value;
            }
        }

        public string SelectedMediaTypeDescription
        {
            get
            {
                return SelectedMediaType.GetDescription();
            }
        }
    }

    [Editor(typeof(SchedulerMediaAnalyserUserControl), typeof(Control))]
    class ConfigurationArgs : IVCSerializable, IVCDeserializable, IEnumerable<ISettingsObject>, ICloneable
    {
        public readonly BindingList<Categories> CategoriesList = new BindingList<Categories>();
        private StringBuilder _stringBuilder = new StringBuilder();
        private const string _currentProperty = "Current";
        
        /// <summary>
        /// The search query condition list of categories 
        /// </summary>
        private string _queryCondition = null;       
        /// <summary>
        /// The text is built on first read and cached, and changes to CategoriesList after that are
        /// not seen until the setter assigns null. For one recursive entry with type id 2 and
        /// category News, the text is ( (attr_vals.Type = 2 AND (attr_vals.Name ='News' OR
        /// attr_vals.Name LIKE 'News\%')) ). An empty list gives parentheses with only spaces
        /// inside.
        /// </summary>
        public string QueryCondition
        {   get
            {
                if (_queryCondition == null)
                {                    
                    _stringBuilder.Append("( ");
                    int listCount = CategoriesList.Count;
                    for (int i = 0; i < listCount; i++)
                    {
                        Categories item = CategoriesList[i];
                        if (i > 0)
                            _stringBuilder.Append(" OR ");

                        // Recursive entries also match any name that starts with the category
                        // followed by a backslash, so nested categories below it are included.
                        if (item.IsRecursive)
                        {
                            _stringBuilder.AppendFormat("(attr_vals.Type = {0} AND (attr_vals.Name ='{1}' OR attr_vals.Name LIKE '{1}\\%'))",
                            item.SelectedMediaTypeID, EscapeSqlString(item.Category)); 
                        }
                        else
                        {
                            _stringBuilder.AppendFormat("(attr_vals.Type = {0} AND attr_vals.Name ='{1}')",
                            item.SelectedMediaTypeID, EscapeSqlString(item.Category)); 
                        }
                    }
                    _stringBuilder.Append(" )");
                    _queryCondition = _stringBuilder.ToString();                   
                    _stringBuilder.Clear();
                }
                return _queryCondition;
            }
            internal set
            {
                _queryCondition = value;
            }
        }

        /// <summary>
        /// Doubles each single quote so a value such as it's stays inside its SQL literal as it''s;
        /// null passes through unchanged.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// список настроек разных анализаторов, способных проверить файл на ошибки
        /// </summary>        
        public readonly List<SettingsObject> SettingObjects = new List<SettingsObject>();

        /// <summary>
        /// Enumerating the configuration yields its analyzer settings objects; the non-generic form
        /// forwards to this one.
        /// </summary>
        IEnumerator<ISettingsObject> IEnumerable<ISettingsObject>.GetEnumerator()
        {
            return ((IEnumerable<ISettingsObject>)SettingObjects).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<ISettingsObject>)this).GetEnumerator();
        }

        private const string _analyzersProperty = "Analyzers";

        VCSerializer _vcSerializer = new VCSerializer();

        /// <summary>
        /// Each category goes to a child of Current named Categories_0, Categories_1 and so on by
        /// list position. Each analyzer's settings go to a child of Analyzers named by the full
        /// name of the settings type. Existing nodes are reused rather than created again.
        /// </summary>
        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            IValueContainer VC = dst.FindNode(_currentProperty);
            if (VC == null)
                VC = dst.CreateNode(_currentProperty, string.Empty);

            for (int i = 0; i < CategoriesList.Count; i++)
            {
                Categories item = CategoriesList[i];
                string containerName = string.Format("{0}_{1}", Categories.CategoriesProperty,i);
                IValueContainer itemValContainer = VC.FindNode(containerName);
                if (itemValContainer == null)
                    itemValContainer = VC.CreateNode(containerName, string.Empty);

                _vcSerializer.Serialize(item, itemValContainer);
            }

            IValueContainer analyzers = dst.FindNode(_analyzersProperty);
            if (analyzers == null)
                analyzers = dst.CreateNode(_analyzersProperty, string.Empty);

            foreach (var item in SettingObjects)
            {
                string typeName = item.Settings.GetType().FullName;
                IValueContainer settings = analyzers.FindNode(typeName);
                if (settings == null)
                    settings = analyzers.CreateNode(typeName, string.Empty);

                _vcSerializer.Serialize(item.Settings, settings);
            }
        }

        /// <summary>
        /// Loaded items are appended to CategoriesList and SettingObjects rather than replacing
        /// what those lists already hold.
        /// </summary>
        public void LoadFrom(IValueContainer src)
        {
            IValueContainer VC = src.FindNode(_currentProperty);
            if (VC != null)
            {
                foreach (IValueContainer itemValContainer in VC)
                {
                    // Only children whose names begin with Categories are read as category
                    // entries; other children are skipped.
                    if (itemValContainer.ContainerName.StartsWith(Categories.CategoriesProperty))
                    {
                      Categories item =   _vcSerializer.Deserialize<Categories>(itemValContainer);   
                      CategoriesList.Add(item);
                    }
                }
            }

            IValueContainer analyzers = src.FindNode(_analyzersProperty);
            if (analyzers == null)
                return;

            foreach (IValueContainer subNode in analyzers)
            {
                // The shared Extenders set is used here only to find which analyzer owns a
                // settings type. SingleOrDefault throws if two extenders share that type, and a
                // node with no matching extender is dropped.
                ITunable analyzer=SchedulerMediaAnalyser.Extenders.Cast<ITunable>().SingleOrDefault(o => o.TunableSettings.GetType().FullName == subNode.ContainerName);
                if (analyzer != null)
                {
                    object settingDc = _vcSerializer.Deserialize(subNode, analyzer.TunableSettings.GetType());
                    if (settingDc != null)
                    {
                        SettingsObject settingObj = new SettingsObject(((IDescription)analyzer).Title, settingDc);
                        SettingObjects.Add(settingObj);
                    }
                }
            }           
        }
        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares CategoriesList, SettingObjects, the
        /// string builder and the serializer with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
