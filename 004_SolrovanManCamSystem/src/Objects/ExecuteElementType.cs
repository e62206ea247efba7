namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Whether a caption action's offset counts from the start or from the end of the element.
    /// </summary>
    public enum ExecuteElementType
    {
        BeginElement,
        EndElement
    }
}
