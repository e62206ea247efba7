namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Which way a stepped engine value moves.
    /// </summary>
    public enum ValueChangeType
    {
        Increment,
        Decrement
    }
}
