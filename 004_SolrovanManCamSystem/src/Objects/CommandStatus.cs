namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Whether a caption action runs when the element is stopped early.
    /// </summary>
    public enum CommandStatus
    {
        Execute,
        NotExecute
    }
}
