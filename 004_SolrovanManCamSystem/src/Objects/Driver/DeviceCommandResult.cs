namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Outcome of a driver command; Undefined until a reply is classified.
    /// </summary>
    public enum DeviceCommandResult
    {
        Undefined = 0,
        DeviceDisabled,
        CommandNotFound,
        CommandComplete
    }
}
