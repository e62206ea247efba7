/*
 * Key strings shared by the button dictionary and the remote-action switch. Camera values must
 * match what VMixRemoteController raises and the ActiveCameraId values the manager reports.
 */
namespace VisualRadioSynergyPlugin.UI.ViewModels.VMix.Support
{
    public static class ButtonNames
    {
        public const string Guest1Camera = "Guest1";
        public const string Guest2Camera = "Guest2";
        public const string HostCamera = "Host";
        public const string WideshotCamera = "Wideshot";
        public const string AutoLowerMode = "AutoLowerMode";
        public const string CGMode = "CGMode";
        public const string StreamMode = "StreamMode";
        public const string RecMode = "RecMode";
        public const string AutoMode = "AutoMode";
        public const string EmergencyMode = "EmergencyMode";
    }
}
