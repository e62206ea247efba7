namespace RouterManualControl
{
    /// <summary>
    /// An action that executes a macro.
    /// </summary>
    public interface IMacrosAction
    {
        MacrosItem Macros { get; set; }
    }
}
