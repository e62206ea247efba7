namespace RouterManualControl
{
    /// <summary>
    /// The matrix refused the request, or did not answer in time.
    /// </summary>
    public class ErrorResult
    {
        private string text;

        public ErrorResult(string errorText)
        {
            text = errorText;
        }

        public string Text
        {
            get { return text; }
        }
    }
}
