namespace RouterManualControl
{
    /// <summary>
    /// Hands the result of an asynchronous request to whoever waits for it.
    /// </summary>
    public interface IAcyncResult
    {
        void ShowResult(object result);

        event AcyncResultEvent OnAcyncResultEvent;
    }
}
