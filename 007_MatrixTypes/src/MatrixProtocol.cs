using System.Runtime;
using Solrovan;
using Solrovan.Events;


namespace MatrixTypes
{
    /// <summary>
    /// Name of Matrix message with full configuration in DEC EVENT
    /// </summary>
    public class MatrixProtocolEvents
    {
        /// <summary>
        /// Holds only static names, so no instances are created.
        /// </summary>
        private MatrixProtocolEvents()
        {
        }

        /// <summary>
        /// Event names must match on both ends of the exchange.
        /// </summary>
        public static string MatrixNotifyEvent
        {
            get { return "matrix_notify"; }
        }

        public static string MatrixReplyEvent
        {
            get { return "matrix_reply"; }
        }

        public static string MatrixRequestEvent
        {
            get { return "matrix_request"; }
        }
    }


    /// <summary>
    /// Matrix commands
    /// </summary>
    public class MatrixProtocolCmd
    {
        /// <summary>
        /// Holds only static command names.
        /// </summary>
        private MatrixProtocolCmd()
        {
        }

        public static string MatrixChangedCmd
        {
            get { return "matrix_changed"; }
        }

        public static string MatrixGetConfigCmd
        {
            get { return "get_config"; }
        }

    }


    /// <summary>
    /// Matrix event values
    /// </summary>
    public class MatrixProtocolValue
    {
        /// <summary>
        /// Holds only static key names.
        /// </summary>
        private MatrixProtocolValue()
        {
        }

        /// <summary>
        /// Matrix command id
        /// </summary>
        public static string CommandId
        {
            get { return "cmd_id"; }
        }

        /// <summary>
        /// Matrix request id
        /// </summary>
        public static string RequestId
        {
            get { return "req_id"; }
        }
    }

}
