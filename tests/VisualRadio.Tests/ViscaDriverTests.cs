using VisualRadioPlugin.BL.Components.Specific.Devices.Utils;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Visca;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// The VISCA driver as the device driver factory builds it for a camera's config, talking to a
    /// camera of the test's own.
    /// </summary>
    public class ViscaDriverTests
    {
        [Fact]
        public void PresetRecallAndZoomGoOutAsViscaCommandsAndAnInquiryReplyIsRead()
        {
            using (var camera = new ViscaCameraPeer())
            {
                // Focus mode inquiry: manual.
                camera.Inquiries["81 09 04 38 FF"] = "90 50 03 FF";
                var config = new DeviceConfig { Id = 1, Name = "Cam", ProtocolType = CameraProtocolType.Visca, IpAddress = "127.0.0.1", Port = camera.Port.ToString(), CameraId = 1 };
                using (var driver = DeviceDriverFactory.Build(config, new LocalCallBackReceiver()))
                {
                    driver.ApplyPreset(new ViscaPreset
                    {
                        PanSpeed = 24, TiltSpeed = 20, PanPosition = 0x1234, TiltPosition = 0x0567, ZoomPosition = 0x4000, ZoomSpeed = 5,
                        FocusAuto = true, AutomaticExposureMode = CameraAutomaticExposureMode.FullAuto, WhiteBalanceType = CameraWhiteBalanceType.Auto
                    });
                    Assert.Equal("81 01 06 02 18 14 01 02 03 04 00 05 06 07 FF", camera.Next());
                    Assert.Equal("81 01 04 47 04 00 00 00 FF", camera.Next());
                    Assert.Equal("81 01 04 38 02 FF", camera.Next());
                    Assert.Equal("81 01 04 39 00 FF", camera.Next());
                    Assert.Equal("81 01 04 35 00 FF", camera.Next());

                    Assert.Equal(CameraFocusType.Manual, driver.GetFocus());
                    Assert.Equal("81 09 04 38 FF", camera.Next());

                    // Tele at the preset's zoom speed.
                    driver.Zoom(CameraZoomType.In);
                    Assert.Equal("81 01 04 07 25 FF", camera.Next());
                }
            }
        }

        [Fact]
        public void ADriverWhoseCameraHungUpIsDisposedWithoutError()
        {
            using (var camera = new ViscaCameraPeer())
            {
                camera.Inquiries["81 09 04 38 FF"] = null;
                var config = new DeviceConfig { Id = 1, Name = "Cam", ProtocolType = CameraProtocolType.Visca, IpAddress = "127.0.0.1", Port = camera.Port.ToString(), CameraId = 1 };
                var driver = DeviceDriverFactory.Build(config, new LocalCallBackReceiver());
                // No reply within the driver's second: the camera has hung up meanwhile.
                driver.GetFocus();
                Assert.Equal("81 09 04 38 FF", camera.Next());
                driver.Dispose();
            }
        }
    }
}
