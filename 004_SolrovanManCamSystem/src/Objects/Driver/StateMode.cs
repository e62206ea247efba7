namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Automatic or manual scene (exposure) mode of a camera; None is unknown.
    /// </summary>
    public enum StateMode
    {
        None,
        Auto,
        Manual
    }
}
