namespace WorkstationManager.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WorkstationManager.Properties.Resources", typeof(Resources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AcceptBinding {
            get {
                return ResourceManager.GetString("AcceptBinding", resourceCulture);
            }
        }
        
        public static string AcceptBindingTitle {
            get {
                return ResourceManager.GetString("AcceptBindingTitle", resourceCulture);
            }
        }
        
        public static string Activity {
            get {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }
        
        public static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        public static string BadLogin {
            get {
                return ResourceManager.GetString("BadLogin", resourceCulture);
            }
        }
        
        public static string Bind {
            get {
                return ResourceManager.GetString("Bind", resourceCulture);
            }
        }
        
        public static string BindedRoot {
            get {
                return ResourceManager.GetString("BindedRoot", resourceCulture);
            }
        }
        
        public static string Binding00 {
            get {
                return ResourceManager.GetString("Binding00", resourceCulture);
            }
        }
        
        public static string Binding01 {
            get {
                return ResourceManager.GetString("Binding01", resourceCulture);
            }
        }
        
        public static string Binding10 {
            get {
                return ResourceManager.GetString("Binding10", resourceCulture);
            }
        }
        
        public static string Binding11 {
            get {
                return ResourceManager.GetString("Binding11", resourceCulture);
            }
        }
        
        public static string BindingStatusTitle {
            get {
                return ResourceManager.GetString("BindingStatusTitle", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ChangeLicTypeCaption {
            get {
                return ResourceManager.GetString("ChangeLicTypeCaption", resourceCulture);
            }
        }
        
        public static string ChangeLicTypeQuestion {
            get {
                return ResourceManager.GetString("ChangeLicTypeQuestion", resourceCulture);
            }
        }
        
        public static string ChangeService {
            get {
                return ResourceManager.GetString("ChangeService", resourceCulture);
            }
        }
        
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        public static string Concurrent {
            get {
                return ResourceManager.GetString("Concurrent", resourceCulture);
            }
        }
        
        public static string DeleteWorkstation {
            get {
                return ResourceManager.GetString("DeleteWorkstation", resourceCulture);
            }
        }
        
        public static string DeleteWorkstationCaption {
            get {
                return ResourceManager.GetString("DeleteWorkstationCaption", resourceCulture);
            }
        }
        
        public static string DeleteWorkstationQuestion {
            get {
                return ResourceManager.GetString("DeleteWorkstationQuestion", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string LicenceBindingError {
            get {
                return ResourceManager.GetString("LicenceBindingError", resourceCulture);
            }
        }
        
        public static string LicenceReadingException {
            get {
                return ResourceManager.GetString("LicenceReadingException", resourceCulture);
            }
        }
        
        public static string LicenceType {
            get {
                return ResourceManager.GetString("LicenceType", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string Login2 {
            get {
                return ResourceManager.GetString("Login2", resourceCulture);
            }
        }
        
        public static string Login3 {
            get {
                return ResourceManager.GetString("Login3", resourceCulture);
            }
        }
        
        public static string LoginAsAdmin {
            get {
                return ResourceManager.GetString("LoginAsAdmin", resourceCulture);
            }
        }
        
        public static string NeedAddressCheck {
            get {
                return ResourceManager.GetString("NeedAddressCheck", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Personal {
            get {
                return ResourceManager.GetString("Personal", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string ReplaceRootCaption {
            get {
                return ResourceManager.GetString("ReplaceRootCaption", resourceCulture);
            }
        }
        
        public static string ReplaceRootMessage {
            get {
                return ResourceManager.GetString("ReplaceRootMessage", resourceCulture);
            }
        }
        
        public static string RootAvailable {
            get {
                return ResourceManager.GetString("RootAvailable", resourceCulture);
            }
        }
        
        public static string RootAvailableNoDb {
            get {
                return ResourceManager.GetString("RootAvailableNoDb", resourceCulture);
            }
        }
        
        public static string RootPath {
            get {
                return ResourceManager.GetString("RootPath", resourceCulture);
            }
        }
        
        public static string RootServiceBinding {
            get {
                return ResourceManager.GetString("RootServiceBinding", resourceCulture);
            }
        }
        
        public static string RootSettings {
            get {
                return ResourceManager.GetString("RootSettings", resourceCulture);
            }
        }
        
        public static string RootUnavailable {
            get {
                return ResourceManager.GetString("RootUnavailable", resourceCulture);
            }
        }
        
        public static string RootUnavailable2 {
            get {
                return ResourceManager.GetString("RootUnavailable2", resourceCulture);
            }
        }
        
        public static string RootUnavailableBadDb {
            get {
                return ResourceManager.GetString("RootUnavailableBadDb", resourceCulture);
            }
        }
        
        public static string RootUnavailableForService {
            get {
                return ResourceManager.GetString("RootUnavailableForService", resourceCulture);
            }
        }
        
        public static string RootUnavailableUnavailableDb {
            get {
                return ResourceManager.GetString("RootUnavailableUnavailableDb", resourceCulture);
            }
        }
        
        public static string SelectRoot {
            get {
                return ResourceManager.GetString("SelectRoot", resourceCulture);
            }
        }
        
        public static string ServiceAddress {
            get {
                return ResourceManager.GetString("ServiceAddress", resourceCulture);
            }
        }
        
        public static string ServiceSettings {
            get {
                return ResourceManager.GetString("ServiceSettings", resourceCulture);
            }
        }
        
        public static string ServiceStateChecking {
            get {
                return ResourceManager.GetString("ServiceStateChecking", resourceCulture);
            }
        }
        
        public static string ServiceUnavailable {
            get {
                return ResourceManager.GetString("ServiceUnavailable", resourceCulture);
            }
        }
        
        public static string StartupPath {
            get {
                return ResourceManager.GetString("StartupPath", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string System {
            get {
                return ResourceManager.GetString("System", resourceCulture);
            }
        }
        
        public static string TurnedOff {
            get {
                return ResourceManager.GetString("TurnedOff", resourceCulture);
            }
        }
        
        public static string TurnedOn {
            get {
                return ResourceManager.GetString("TurnedOn", resourceCulture);
            }
        }
        
        public static string TurnOff {
            get {
                return ResourceManager.GetString("TurnOff", resourceCulture);
            }
        }
        
        public static string TurnOffWorkstationCaption {
            get {
                return ResourceManager.GetString("TurnOffWorkstationCaption", resourceCulture);
            }
        }
        
        public static string TurnOffWorkstationQuestion {
            get {
                return ResourceManager.GetString("TurnOffWorkstationQuestion", resourceCulture);
            }
        }
        
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }
        
        public static string ViewLicences {
            get {
                return ResourceManager.GetString("ViewLicences", resourceCulture);
            }
        }
        
        public static string ViewSystemLicences {
            get {
                return ResourceManager.GetString("ViewSystemLicences", resourceCulture);
            }
        }
        
        public static string Workstation {
            get {
                return ResourceManager.GetString("Workstation", resourceCulture);
            }
        }
        
        public static string WorkstationManager {
            get {
                return ResourceManager.GetString("WorkstationManager", resourceCulture);
            }
        }
        
        public static string WorkstationsConfiguring {
            get {
                return ResourceManager.GetString("WorkstationsConfiguring", resourceCulture);
            }
        }
    }
}
