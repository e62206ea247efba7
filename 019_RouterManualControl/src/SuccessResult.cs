namespace RouterManualControl
{
    /// <summary>
    /// The matrix carried out the request.
    /// </summary>
    public class SuccessResult
    {
    }
}
