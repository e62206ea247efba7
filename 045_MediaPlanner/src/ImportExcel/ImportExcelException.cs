/*
 * Exception raised when an Excel schedule sheet can't be read. It is marked serializable and has
 * the usual constructor set, including the serialization constructor.
 */
using System;
using MediaPlanner.Properties;

namespace MediaPlanner.ImportExcel
{
    [Serializable]
    public class ImportExcelException : Exception
    {
        public ImportExcelException() { }
        public ImportExcelException(string message) : base(message) { }
        public ImportExcelException(string message, Exception inner) : base(message, inner) { }
        protected ImportExcelException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
