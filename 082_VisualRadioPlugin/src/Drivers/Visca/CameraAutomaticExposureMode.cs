/*
 * Exposure modes with fixed values from FullAuto at 0 to IrisPriority at 3.
 */
namespace VisualRadioPlugin.Drivers.Visca
{
    public enum CameraAutomaticExposureMode
    {
        FullAuto = 0,
        Manual = 1,
        ShutterPriority = 2,
        IrisPriority = 3
    }
}
