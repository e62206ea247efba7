namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Control protocol of a PTZ camera, stored as its number in the schedule's video device settings (protocol_type).
    /// </summary>
    public enum CameraProtocolType
    {
        None,
        Visca,
        Panasonic,
        ViscaJvc,
        Vaddio
    }
}
