namespace RouterManualControl
{
    /// <summary>
    /// A layout button either runs its action or only shows whether its routing is on
    /// (resources ButtonType_Button, ButtonType_IndicatorState).
    /// </summary>
    public enum ButtonType
    {
        Button,
        IndicatorState,
        Default = Button,
    }
}
