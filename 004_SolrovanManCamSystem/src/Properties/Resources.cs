namespace Solrovan.ManCamSystem.Properties
{
    /// <summary>
    /// The strings and images of the camera management system (Resources.resx), in the form
    /// the resource designer gives them.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Solrovan.ManCamSystem.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Looks up a localized string similar to Activate.
        /// </summary>
        internal static string Str_Activate => ResourceManager.GetString("Str_Activate", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Commercials.
        /// </summary>
        internal static string Str_AdvertisingStr => ResourceManager.GetString("Str_AdvertisingStr", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Automatic mode.
        /// </summary>
        internal static string Str_AutomaticMode => ResourceManager.GetString("Str_AutomaticMode", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Block.
        /// </summary>
        internal static string Str_BlockStr => ResourceManager.GetString("Str_BlockStr", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Broadcasts.
        /// </summary>
        internal static string Str_BroadcastsStr => ResourceManager.GetString("Str_BroadcastsStr", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Camera control.
        /// </summary>
        internal static string Str_CameraControl => ResourceManager.GetString("Str_CameraControl", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Camera.
        /// </summary>
        internal static string Str_CameraName => ResourceManager.GetString("Str_CameraName", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Confirmation.
        /// </summary>
        internal static string Str_Confirmation => ResourceManager.GetString("Str_Confirmation", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to The connection to the camera control is broken.
        /// </summary>
        internal static string Str_ConnectionBroken => ResourceManager.GetString("Str_ConnectionBroken", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Deactivate.
        /// </summary>
        internal static string Str_Deactivate => ResourceManager.GetString("Str_Deactivate", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Camera management system.
        /// </summary>
        internal static string Str_DebugLogUserName => ResourceManager.GetString("Str_DebugLogUserName", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Delete the selected presets?.
        /// </summary>
        internal static string Str_DeletePresetQuestion => ResourceManager.GetString("Str_DeletePresetQuestion", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to From the element start.
        /// </summary>
        internal static string Str_ElementBeg => ResourceManager.GetString("Str_ElementBeg", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Before the element end.
        /// </summary>
        internal static string Str_ElementEnd => ResourceManager.GetString("Str_ElementEnd", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Error.
        /// </summary>
        internal static string Str_Error => ResourceManager.GetString("Str_Error", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Execute.
        /// </summary>
        internal static string Str_ExecuteAction => ResourceManager.GetString("Str_ExecuteAction", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to External source.
        /// </summary>
        internal static string Str_ExternalSource => ResourceManager.GetString("Str_ExternalSource", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to for.
        /// </summary>
        internal static string Str_For => ResourceManager.GetString("Str_For", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Jingles.
        /// </summary>
        internal static string Str_JinglesStr => ResourceManager.GetString("Str_JinglesStr", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to No more than {0} presets can be stored.
        /// </summary>
        internal static string Str_LimitedConnections => ResourceManager.GetString("Str_LimitedConnections", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Manual mode.
        /// </summary>
        internal static string Str_ManualMode => ResourceManager.GetString("Str_ManualMode", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Microphone.
        /// </summary>
        internal static string Str_Microphone => ResourceManager.GetString("Str_Microphone", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Music.
        /// </summary>
        internal static string Str_MusicStr => ResourceManager.GetString("Str_MusicStr", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to News.
        /// </summary>
        internal static string Str_NewsStr => ResourceManager.GetString("Str_NewsStr", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Do not execute.
        /// </summary>
        internal static string Str_NotExecuteAction => ResourceManager.GetString("Str_NotExecuteAction", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Play the caption of the active camera.
        /// </summary>
        internal static string Str_PlayActiveCameraTitration => ResourceManager.GetString("Str_PlayActiveCameraTitration", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Player.
        /// </summary>
        internal static string Str_Player => ResourceManager.GetString("Str_Player", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Player.
        /// </summary>
        internal static string Str_PlayerName => ResourceManager.GetString("Str_PlayerName", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Above middle.
        /// </summary>
        internal static string Str_PriorityAboveMiddle => ResourceManager.GetString("Str_PriorityAboveMiddle", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Below middle.
        /// </summary>
        internal static string Str_PriorityBelowMiddle => ResourceManager.GetString("Str_PriorityBelowMiddle", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to High.
        /// </summary>
        internal static string Str_PriorityHigh => ResourceManager.GetString("Str_PriorityHigh", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Low.
        /// </summary>
        internal static string Str_PriorityLow => ResourceManager.GetString("Str_PriorityLow", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Middle.
        /// </summary>
        internal static string Str_PriorityMiddle => ResourceManager.GetString("Str_PriorityMiddle", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Program.
        /// </summary>
        internal static string Str_ProgramStr => ResourceManager.GetString("Str_ProgramStr", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Remote control off.
        /// </summary>
        internal static string Str_RemoteOff => ResourceManager.GetString("Str_RemoteOff", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Remote control on.
        /// </summary>
        internal static string Str_RemoteOn => ResourceManager.GetString("Str_RemoteOn", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Remove the selected scene?.
        /// </summary>
        internal static string Str_RemovePresetConfirm => ResourceManager.GetString("Str_RemovePresetConfirm", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Remove the selected sequence?.
        /// </summary>
        internal static string Str_RemoveSequenceQuestion => ResourceManager.GetString("Str_RemoveSequenceQuestion", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Reset.
        /// </summary>
        internal static string Str_Reset => ResourceManager.GetString("Str_Reset", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to schedule.
        /// </summary>
        internal static string Str_Schedule => ResourceManager.GetString("Str_Schedule", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Select the active camera first.
        /// </summary>
        internal static string Str_SelectActiveDevice => ResourceManager.GetString("Str_SelectActiveDevice", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Select device.
        /// </summary>
        internal static string Str_SelectDevice => ResourceManager.GetString("Str_SelectDevice", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to No more signal detectors can be added.
        /// </summary>
        internal static string Str_SignalDetectorCountLimitReached => ResourceManager.GetString("Str_SignalDetectorCountLimitReached", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Caption for device.
        /// </summary>
        internal static string Str_TitrateDevice => ResourceManager.GetString("Str_TitrateDevice", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Warning.
        /// </summary>
        internal static string Str_Warning => ResourceManager.GetString("Str_Warning", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Remote control.
        /// </summary>
        internal static string Str_RemoteControlPlugin => ResourceManager.GetString("Str_RemoteControlPlugin", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Remote control panel of the camera management system.
        /// </summary>
        internal static string Str_RemoteControlDescription => ResourceManager.GetString("Str_RemoteControlDescription", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to .
        /// </summary>
        internal static string Str_RemoteControlUrlHelp => ResourceManager.GetString("Str_RemoteControlUrlHelp", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Scene manager.
        /// </summary>
        internal static string Str_SceneManagerPlugin => ResourceManager.GetString("Str_SceneManagerPlugin", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Scenes and automatic camera switching of the camera management system.
        /// </summary>
        internal static string Str_SceneManagerPluginDescription => ResourceManager.GetString("Str_SceneManagerPluginDescription", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to .
        /// </summary>
        internal static string Str_SceneManagerPluginUrlHelp => ResourceManager.GetString("Str_SceneManagerPluginUrlHelp", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Signal detector.
        /// </summary>
        internal static string Str_SignalDetectorPlugin => ResourceManager.GetString("Str_SignalDetectorPlugin", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to Audio signal detectors of microphones and players.
        /// </summary>
        internal static string Str_SignalDetectorPluginDescription => ResourceManager.GetString("Str_SignalDetectorPluginDescription", resourceCulture);

        /// <summary>
        /// Looks up a localized string similar to .
        /// </summary>
        internal static string Str_SignalDetectorPluginUrlHelp => ResourceManager.GetString("Str_SignalDetectorPluginUrlHelp", resourceCulture);

        internal static System.Drawing.Bitmap add_mp => (System.Drawing.Bitmap)ResourceManager.GetObject("add_mp", resourceCulture);

        internal static System.Drawing.Bitmap copy => (System.Drawing.Bitmap)ResourceManager.GetObject("copy", resourceCulture);

        internal static System.Drawing.Bitmap delete_mp => (System.Drawing.Bitmap)ResourceManager.GetObject("delete_mp", resourceCulture);

        internal static System.Drawing.Bitmap edit_mp => (System.Drawing.Bitmap)ResourceManager.GetObject("edit_mp", resourceCulture);

        internal static System.Drawing.Bitmap gray_item => (System.Drawing.Bitmap)ResourceManager.GetObject("gray_item", resourceCulture);

        internal static System.Drawing.Bitmap green_item => (System.Drawing.Bitmap)ResourceManager.GetObject("green_item", resourceCulture);

        internal static System.Drawing.Bitmap play => (System.Drawing.Bitmap)ResourceManager.GetObject("play", resourceCulture);

        internal static System.Drawing.Bitmap red_item => (System.Drawing.Bitmap)ResourceManager.GetObject("red_item", resourceCulture);

        internal static System.Drawing.Bitmap report_mp => (System.Drawing.Bitmap)ResourceManager.GetObject("report_mp", resourceCulture);
    }
}
