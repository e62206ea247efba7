using System;
using Solrovan;

namespace D3API.Common.Helpers
{
    public static class ExceptionToStringExpander
    {
        /// <summary>
        /// The exception with its inner exceptions as text, as DigiException.ExceptionToString gives it.
        /// </summary>
        public static string GetExpandedException(this Exception ex)
        {
            return DigiException.ExceptionToString(ex);
        }
    }
}
