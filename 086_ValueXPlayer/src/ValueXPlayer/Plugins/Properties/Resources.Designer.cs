namespace ValueXPlayer.Plugins.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValueXPlayer.Plugins.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to XPlayers configurator.
        /// </summary>
        internal static string XPlayersConfigurator
        {
            get
            {
                return ResourceManager.GetString("XPlayersConfigurator", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Player state:.
        /// </summary>
        internal static string PlayerState
        {
            get
            {
                return ResourceManager.GetString("PlayerState", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The field is required.
        /// </summary>
        internal static string RequiredField
        {
            get
            {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value must be from {1} to {2}.
        /// </summary>
        internal static string Range
        {
            get
            {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The address must not contain '/' or '.'.
        /// </summary>
        internal static string EvtAddressValidationResult
        {
            get
            {
                return ResourceManager.GetString("EvtAddressValidationResult", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Another player already sends to this receiver.
        /// </summary>
        internal static string RecieverAlreadyExists
        {
            get
            {
                return ResourceManager.GetString("RecieverAlreadyExists", resourceCulture);
            }
        }
    }
}
