namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// How a camera is reached (connection_type): directly on a serial port or through the camera controller.
    /// </summary>
    public enum CameraConnectionType
    {
        None,
        Com,
        Through_CC
    }
}
