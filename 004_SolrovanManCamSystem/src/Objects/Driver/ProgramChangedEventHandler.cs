namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// The switcher's program input changed to the given input.
    /// </summary>
    public delegate void ProgramChangedEventHandler(string active_camera_id);
}
