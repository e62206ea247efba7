namespace RouterManualControl
{
    /// <summary>
    /// The error text of an error reply ("error" value).
    /// </summary>
    public class ReplyError : IReplyError
    {
        private string text;

        public ReplyError(string error)
        {
            text = error;
        }

        public string Text
        {
            get { return text; }
        }
    }
}
