/*
 * Describes a plugin component type for display and licensing. The constructor stores the type,
 * enabled flag, licensed count and dependencies. Title, description, group, image and help link
 * are read lazily from the type's attributes on first access and cached, with fallbacks when an
 * attribute is missing. Status combines the licensed count with the user's enabled flag, and
 * Browsable maps BrowsableAttribute to three states.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrovan.Plugins
{
    using System.Drawing;
    using System.ComponentModel;
    using Solrovan.Helpers;
    using D3API.Common.Plugin;

    /// <summary>
    /// Standard info about plugin component (virtual device)
    /// </summary>
    public class SolrovanComponentInfo : IPlugComponent, IDescription
    {
        /// <summary>
        /// A single bitmap shared by every instance whose type has no image attribute.
        /// </summary>
        static private Bitmap DefaultD2Icon = new Bitmap(ComponentResources.ComponentD2Icon);

        /// <summary>
        /// Construct info based on plugin type (extract parmeters from attributes if exist, otherwise use defaults )
        /// </summary>
        /// <param name="type"></param>
        public SolrovanComponentInfo(Type type, bool enabled, int allowed_count, IEnumerable<Type> depends = null)
        {            
            _ComponentType = type;

            _Enabled = enabled;
            _LicensedCount = allowed_count;

            if (depends != null)
            {
                // Copying into a HashSet drops duplicate types. With null depends the field stays
                // null and DependsFrom yields an empty sequence.
                _Depends = new HashSet<Type>(depends);
            }
        }
        private bool _Enabled;
        private int _LicensedCount;
        private string _Group;
        private string _Title;
        private string _Description;
        private Bitmap _Image;
        private string _HelpURL;
        private Type _ComponentType;
        private HashSet<Type> _Depends;

        public Type ComponentType
        {
            get { return _ComponentType; }
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        /// <summary>
        /// Current plygin status
        /// </summary>
        public PlugStatus Status
        {
            get
            {
                // The license is checked first: a count of 0 reports NoLicense even when Enabled
                // is true. Any other count, including a negative one, counts as licensed.
                if (_LicensedCount == 0)
                    return PlugStatus.NoLicense;
                if(!Enabled)
                    return PlugStatus.UserDisabled;
                return PlugStatus.Enabled;
            }
        }

        /// <summary>
        /// Optional status description
        /// </summary>
        public string StatusDescription
        {
            get { return null; }
        }

        /// <summary>
        /// Local help URL if registered, or NULL
        /// </summary>
        public string HelpURL
        {
            get
            {
                if (string.IsNullOrEmpty(_HelpURL))
                {
                    // The attribute is not taken from base types here. When it is missing the
                    // field stays empty, so the reflection lookup repeats on every read.
                    Uri helpurl = AttributeHelper.SingleValue<LocalizedHelpURI, Uri>(_ComponentType, "HelpLocation", false);
                    if (helpurl != null)
                        _HelpURL = helpurl.AbsoluteUri;
                }
                return _HelpURL;
            }
        }

        private void extractImage()
        {
            ResourceImageAttribute imageAttr = AttributeHelper.SingleAttribute<ResourceImageAttribute>(_ComponentType, false);
            if (imageAttr != null)
            {
                Image image = imageAttr.Image;
                if (image != null)
                {
                    // The attribute's image is copied into a new Bitmap owned by this instance.
                    _Image = new Bitmap(image);
                }
            }
            // Falls back to the shared default icon, so DisplayImage never returns null.
            if (_Image == null)
                _Image = DefaultD2Icon;
        }

        /// <summary>
        /// Plugin icon - from attribute or default (not null)
        /// </summary>
        public Image DisplayImage
        {
            get
            {
                if (_Image == null)
                    extractImage();
                return _Image;
            }
        }

        /// <summary>
        /// Plugin display caption
        /// </summary>

        private void extractTitle()
        {
            // Inherited attributes count here. An empty DisplayName is stored as "". Because Title
            // tests IsNullOrEmpty, it is looked up again on each read and still returned as "".
            _Title = AttributeHelper.SingleValue<DisplayNameAttribute, string>(_ComponentType, "DisplayName", true);
            if (_Title == null)
                _Title = _ComponentType.FullName;
        }

        public string Title
        {
            get
            {
                if (string.IsNullOrEmpty(_Title))
                    extractTitle();
                return _Title;
            }
        }

        /// <summary>
        /// Full info description
        /// </summary>
        private void extractDescription()
        {
            _Description = AttributeHelper.SingleValue<DescriptionAttribute, string>(_ComponentType, "Description", true);
            // Falls back to the assembly's full name when the attribute is missing or empty.
            if (String.IsNullOrEmpty(_Description))
                _Description = _ComponentType.Assembly.FullName;
        }

        public string Description
        {
            get
            {
                if (String.IsNullOrEmpty(_Description))
                {
                    extractDescription();
                }
                return _Description;
            }
        }

        /// <summary>
        /// Component category
        /// </summary>
        private void extractGroup()
        {
            LocalizedCategoryAttribute group = AttributeHelper.SingleAttribute<LocalizedCategoryAttribute>(_ComponentType, true);
            if (group != null)
            {
                _Group = group.Category;
            }
            else
            {
                _Group = ComponentResources.Txt_Miscellaneous;
            }
        }

        public string Group
        {
            get
            {
                // Only null triggers extraction, so an empty category from the attribute is cached
                // and returned as is.
                if (_Group == null)
                {
                    extractGroup();
                }
                return _Group;
            }
        }

        /// <summary>
        /// List of types on which this components depends. This information is to be used by plugin framework
        /// </summary>
        public IEnumerable<Type> DependsFrom
        {
            get { return _Depends ?? Enumerable.Empty<Type>(); }
        }

        /// <summary>
        /// What to do with component browsability
        /// </summary>
        public BrowsableType Browsable
        {
            get
            {
                // Not cached; the attribute is read on every call. A missing attribute gives
                // Default, which callers can tell apart from an explicit Yes.
                var curAttr = AttributeHelper.SingleAttribute<BrowsableAttribute>(_ComponentType, true);
                if(curAttr == null)
                    return BrowsableType.Default;
                if(!curAttr.Browsable)
                    return BrowsableType.No;
                return BrowsableType.Yes;
            }
        }

        public string AssemblyLocation => ComponentType.Assembly.Location;
    }
}
