/*
 * Collects the string names used for this module and for the plugins it works with, as constants
 * in a class that cannot be instantiated. Constant names and values do not always match; for
 * example, CameraManagerControl holds "VisualRadioPlugin". Callers should therefore refer to the
 * constants rather than retype the strings.
 */
namespace Solrovan.ManCamSystem.Objects
{
    public class StaticModuleName
    {
        private StaticModuleName() { }

        public const string CommonModuleName = "ManCamSystem";
        public const string NotifyPlayer = "NotifyPlayer";
        public const string NotifyBackgroundPlayer = "NotifyBackgroundPlayer";
        public const string SignalDetectorManagerControl = "SignalDetectorManagerPlugin";
        public const string CameraManagerControl = "VisualRadioPlugin";
        public const string BMDriverManagerControl = "BMDriverManagerPlugin";
        public const string OradDriverManagerControl = "OradDriverManagerPlugin";
        public const string VMixDriverManagerControl = "VMixDriverManagerPlugin";
        public const string VMixCameraManagerControl = "VMixSceneManagerPlugin";
        public const string RemoteManagerControl = "RemoteManagerPlugin";
        public const string TitrationControl = "CaptionManagerPlugin";
        public const string DeviceEmulatorControl = "DeviceEmulatorPlugin";
        public const string SkylarkDriverManagerControl = "SkylarkManagerDriverPlugin";
        public const string MagicSoftDriverManagerControl = "MagicSoftManagerDriverPlugin";
        public const string PhysCameraControl = "PhysCameraControlPlugin";
    }
}
