namespace CommonAttributes.PropertyEditor
{
    /// <summary>
    /// Where extracted properties are used.
    /// </summary>
    public enum UsageContextEnum
    {
        Common
    }
}
