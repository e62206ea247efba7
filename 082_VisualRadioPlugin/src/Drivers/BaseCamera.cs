/*
 * Plain data holder for one camera: identifiers, display name and the protocol type taken from its
 * device config.
 */
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers
{
    public class BaseCamera
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DriverId { get; set; }
        public CameraProtocolType CameraType { get; set; }
    }
}
