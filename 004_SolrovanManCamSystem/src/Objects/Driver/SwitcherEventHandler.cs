namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// A switcher, input or mix effect block property changed.
    /// </summary>
    public delegate void SwitcherEventHandler(object sender, object args);
}
