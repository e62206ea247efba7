namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// A command result the camera-control service called back with.
    /// </summary>
    public delegate void DeviceDriverCallBackEvent(DeviceCommand devCmd, DeviceCommandResult cmdResult);
}
