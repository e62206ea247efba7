namespace RouterManualControl
{
    /// <summary>
    /// Which of the two configured matrices is in charge.
    /// </summary>
    public enum ActiveMatrixType
    {
        None,
        Main,
        Reserve,
    }
}
