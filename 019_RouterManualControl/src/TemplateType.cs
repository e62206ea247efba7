namespace RouterManualControl
{
    /// <summary>
    /// Kind of schedule template (resources BaseTemplateType, MergedTemplateType); stored as a number.
    /// </summary>
    public enum TemplateType
    {
        Base,
        Merged,
    }
}
