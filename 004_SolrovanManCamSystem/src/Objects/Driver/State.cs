namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Power state of a camera or controller; None is an unknown state.
    /// </summary>
    public enum State
    {
        None,
        On,
        Off
    }
}
