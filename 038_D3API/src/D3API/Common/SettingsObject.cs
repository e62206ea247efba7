using System;
using System.Reflection;
using Solrovan;


namespace D3API.Common
{
	/// <summary>
	/// Another wrapper around settings object
	/// It is intended to be the base calss for customizing settings dialog
	/// </summary>
	public class SettingsObject : ISettingsObject
	{
		public object objSettings;
		public ITunable ParentObject;

		/// <summary>
		/// Title and settings come from the ITunable. A null argument throws before this body runs,
		/// because TunableSettings is read in the chained call.
		/// </summary>
		public SettingsObject(string title, ITunable parentObjectWithDesc) : this(title,
			parentObjectWithDesc.TunableSettings, SettingsObjectStates.Present)
		{
			ParentObject = parentObjectWithDesc;
		}

	    /// <summary>
	    /// Empty means no explicit title, and Title then falls back to TitlePropertyName.
	    /// </summary>
	    private string objTitle = string.Empty;
        /// <summary>
        /// Initializes a new instance of the <see cref="D3API.Common.SettingsObject"/> class.
        /// </summary>
        /// <param name="settings">The settings object to be displayed</param>
        /// <param name="prop_name">
        /// The name of the property of the <paramref name="settings"/> object to be used as the display title
        /// </param>
        public SettingsObject (object settings, string prop_name, SettingsObjectStates state = SettingsObjectStates.Present) {
            // objTitle stays empty here, so Title is always looked up through the named property
            // of settings.
            TitlePropertyName = prop_name;
            objSettings = settings;
            State = state;
        }

	    /// <summary>
	    /// Initializes a new instance of the <see cref="D3API.Common.SettingsObject"/> class.
	    /// </summary>
	    /// <param name="title">The title of the settings object</param>
	    /// <param name="settings">The settings object to be displayed</param>
        /// <param name="state">The state of the settings object. 
        /// SettingsObjectStates.Invisible means that The settings object is inrivible settings - Redundant.
        /// SettingsObjectStates.Absent means what settings of an Object is hidden - Unavailable
        /// SettingsObjectStates.Present means what settings of an Object is available</param>
	    public SettingsObject(string title, object settings, SettingsObjectStates state=SettingsObjectStates.Present)
	    {
		    objTitle = title;
		    objSettings = settings;
		    State = state;
	    }
            

        /// <summary>
        /// Gets or sets the title property.
        /// </summary>
        /// <value>The title property.</value>
        public string TitlePropertyName { get; set; }

	    public SettingsObjectStates State { get; set; }

        /// <summary>
        /// The title of the settings object
        /// </summary>
        public string Title {
            get {
                if (!String.IsNullOrEmpty(objTitle)) {
                    return objTitle;
                } else {
                    // Fallback order is the explicit title, then the named property of the
                    // settings, then settings.ToString(). A missing property name or a null
                    // property value also ends at ToString().
                    PropertyInfo title_prop = String.IsNullOrEmpty(TitlePropertyName)
                                                  ? null
                                                  : objSettings.GetType().GetProperty(TitlePropertyName);
                    object res = null;
                    try {
                        if (title_prop != null) {
                            res = title_prop.GetValue(objSettings, null);
                        }
                    } catch (Exception e) {
                        // A throwing getter is logged, and the title falls back to
                        // settings.ToString() instead of failing.
                        DigiException.AssertAndLog("Can't get property:" + TitlePropertyName, e);
                    }

                    if (res==null) {
                        // objSettings must not be null on this path.
                        return objSettings.ToString();
                    } else {
                        return res.ToString();
                    }
                }
            }
        }

		/// <summary>
		/// The settings object
		/// </summary>
		public object Settings {
			get { return objSettings; }
			set { objSettings = value; }
		}
	}
}
