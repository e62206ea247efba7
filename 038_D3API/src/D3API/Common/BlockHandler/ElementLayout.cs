namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// Whose marks a replaced element keeps: the new element's, the old element's, or the new
    /// element's only when the runtimes differ by no more than the allowed difference.
    /// </summary>
    public enum ElementLayout
    {
        NewElement = 0,
        OldElement = 1,
        OldElementByQuery = 2,
    }
}
