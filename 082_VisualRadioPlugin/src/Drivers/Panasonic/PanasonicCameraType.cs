/*
 * Camera model families; UnSupported is 0, so it is the default.
 */
namespace VisualRadioPlugin.Drivers.Panasonic
{
    public enum PanasonicCameraType
    {
        UnSupported,
        AwHe40Series,
        AwHe42Series,
        AwUe70Series
    }
}
