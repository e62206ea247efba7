namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Which bus of a video switcher an input is cut to.
    /// </summary>
    public enum SwitchType
    {
        Program,
        Preview
    }
}
