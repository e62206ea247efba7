/*
 * Creates the driver for a device config according to its protocol type. Visca and TeleView share
 * one camera model and TCP explorer and differ only in driver class. Panasonic gets an HTTP client
 * and an HTTP explorer. ViscaJvc and Emulation take the config directly. An unknown type, an
 * out-of-range Visca or TeleView address, or any exception during construction is logged and
 * returns null, so callers must check the result.
 */
using Solrovan.Sys;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Emulation;
using VisualRadioPlugin.Drivers.Panasonic;
using VisualRadioPlugin.Drivers.TeleView;
using VisualRadioPlugin.Drivers.Visca;
using VisualRadioPlugin.Drivers.ViscaJvc;
using VisualRadioPlugin.Utils;

namespace VisualRadioPlugin.BL.Components.Specific.Devices.Utils
{
    public static class DeviceDriverFactory
    {
        public static IDeviceDriver Build(DeviceConfig config, ICallbackReceived callback)
        {
            // The same debug log goes to the explorers and drivers that accept one.
            IDebugLog dbg_log = DebugLog.Implementation;
            try
            {
                switch (config.ProtocolType)
                {
                    case CameraProtocolType.Visca:
                    case CameraProtocolType.TeleView:
                        // The address must lie in 1..CAMERA_MAX_ADDRESS inclusive; 0 or anything
                        // above the maximum is rejected before any connection objects are created.
                        if (config.CameraId < 1 || config.CameraId > ViscaCameraDriver.CAMERA_MAX_ADDRESS)
                        {
                            PluginLog.LogWarning($"Invalid camera address: {config.CameraId}");
                            return null;
                        }

                        var camera = new ViscaCamera(config);
                        var explorer = new ViscaTcpExplorer(config, dbg_log);

                        return config.ProtocolType == CameraProtocolType.Visca ?
                            new ViscaCameraDriver(callback, camera, explorer) :
                            new TeleViewCameraDriver(callback, camera, explorer);

                    case CameraProtocolType.Panasonic:
                        var panasonic_socket = PanasonicHelper.BuildHttpClient(config);
                        IHttpExplorer panasonic_explorer = new PanasonicHttpExplorer(panasonic_socket, dbg_log, config.ErrorLog);
                        return new PanasonicCameraDriver(callback, config, panasonic_explorer, dbg_log);

                    case CameraProtocolType.ViscaJvc:
                        return new ViscaJvcCameraDriver(callback, config, dbg_log);

                    case CameraProtocolType.Emulation:
                        return new EmulationCameraDriver(callback, config);

                    default:
                        // Logs the config's runtime type name, not its protocol type value.
                        PluginLog.LogWarning($"Unknown type '{config.GetType()}' of config.");
                        return null;
                }
            }
            catch (System.Exception e)
            {
                PluginLog.LogException(e);
                return null;
            }
        }
    }
}
