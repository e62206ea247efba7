/*
 * String keys used to read and write configuration entries and to name properties in change
 * notifications and error lookups. Model classes pass them to VCLoader.Load and SetValue, and view
 * models pass them to RaisePropertyChanged and to their DataErrors dictionaries. Because the same
 * string serves as both a stored key and a property name, changing a value changes what existing
 * configuration files are read as and which bound properties get refreshed.
 */
namespace MatrixConfigurator.Model
{
    /// <summary>
    /// Holds only static fields, so the instance constructor below is never needed to reach any of
    /// them.
    /// </summary>
    public class ConstantLibrary
    {
        public ConstantLibrary()
        {
        }

        public static readonly string MatrixIdProperty = "MatrixId";
        public static readonly string DeviceIdProperty = "DeviceId";

        public static readonly string InputsProperty = "Inputs";
        public static readonly string OutputsProperty = "Outputs";

        public static readonly string SuffixInProperty = "SuffixIn";
        public static readonly string SuffixOutProperty = "SuffixOut";

        public static readonly string AutomationProperty = "Automation";
        public static readonly string VirtualLinesProperty = "VirtualLines";

        public static readonly string MatrixConfigProperty = "MatrixConfig";
        public static readonly string DeviceConfigProperty = "DeviceConfig";

        public static readonly string DevicesProperty = "Devices";
        public static readonly string MatrixUnitProperty = "MatrixUnit";

        public static readonly string NameProperty = "Name";
        public static readonly string PinProperty = "Pin";
        public static readonly string DeviceNameProperty = "DeviceName";
        public static readonly string DeviceTypeTagProperty = "DeviceTypeTag";

        /// <summary>
        /// These two take their values from MatrixTypes.Constants instead of literals, so they
        /// always match the strings defined there.
        /// </summary>
        public static readonly string AxiaProperty = MatrixTypes.Constants.Axia;
        public static readonly string SynapseProperty = MatrixTypes.Constants.Synapse;

        public static readonly string IdProperty = "Id";
        public static readonly string IpProperty = "Ip";

        /// <summary>
        /// Unlike its neighbours, this name has no Property suffix; it is referenced by that exact
        /// name.
        /// </summary>
        public static readonly string UseBeginEnd = "UseBeginEnd";
        public static readonly string LoginProperty = "Login";
        public static readonly string PasswordProperty = "Password";

        public static readonly string PeekMeterOffsetProperty = "PeekMeterOffset";

        public static readonly string ServerIpAddrA1Property = "ServerIpAddrA1";
        public static readonly string ServerIpAddrA2Property = "ServerIpAddrA2";
        public static readonly string ServerIpAddrB1Property = "ServerIpAddrB1";
        public static readonly string ServerIpAddrB2Property = "ServerIpAddrB2";

        public static readonly string JsonTcpPortAProperty = "JsonTcpPortA";
        public static readonly string JsonTcpPortBProperty = "JsonTcpPortB";

        public static readonly string RestPortAProperty = "RestPortA";
        public static readonly string RestPortBProperty = "RestPortB";

        public static readonly string NumberProperty = "Number";
        public static readonly string AbonentIdProperty = "AbonentId";
        public static readonly string TypeProperty = "Type";
        /// <summary>
        /// This field and the next one are separate keys with different spellings, so they read and
        /// write different configuration entries.
        /// </summary>
        public static readonly string DetectTresholdProperty = "DetectTreshold";
        public static readonly string DetectThresholdCorrectProp = "DetectThreshold";
        public static readonly string DetectOffTimeProperty = "DetectOffTime";

        public static readonly string ClipDetectOffTimeProperty = "ClipDetectOffTime";
        public static readonly string ClipDetectThresholdProperty = "ClipDetectThreshold";
        public static readonly string ClearDisabledMetersProperty = "ClearDisabledMeters";

        /// <summary>
        /// Cue on
        /// </summary>
        public static readonly string CueProperty = "Cue";
    }
}
