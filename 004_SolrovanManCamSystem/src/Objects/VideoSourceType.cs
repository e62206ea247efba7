namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Role of a device map in a scene (CameraPlanType), stored as its number.
    /// </summary>
    public enum VideoSourceType
    {
        NotAssigned,
        LargeView,
        CommonView,
        ExternalView,
        ExternalAudio
    }
}
