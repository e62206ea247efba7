using System;
using Solrovan.Base;

namespace Solrovan
{
    /// <summary>
    /// The outcome of an action run as an exception: an action throws it to report its result
    /// (a failure, or a run without effect) and a message; the scheduler records one for every
    /// step and chains them for the whole task.
    /// </summary>
    public class ActionResultException : Exception
    {
        /// <summary>
        /// A failure with a message.
        /// </summary>
        public ActionResultException(string message)
            : this(ActionResult.Error, message, null)
        {
        }

        public ActionResultException(string message, Exception inner)
            : this(ActionResult.Error, message, inner)
        {
        }

        public ActionResultException(ActionResult result, string message)
            : this(result, message, null)
        {
        }

        public ActionResultException(ActionResult result, string message, Exception inner)
            : base(message, inner)
        {
            Result = result;
        }

        public ActionResult Result { get; private set; }

        /// <summary>
        /// The result's display name.
        /// </summary>
        public string ResultString
        {
            get { return Attributes.GetEnumDescription(Result); }
        }

        /// <summary>
        /// "result: message", or the result alone when there is no message.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Message) ? ResultString : ResultString + ": " + Message;
        }
    }
}
