namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Kind of a VISCA reply: Undefined until classified, then accepted (ACK), completed or error.
    /// </summary>
    public enum VISCACommandState
    {
        Undefined,
        Accepted,
        Completed,
        Error
    }
}
