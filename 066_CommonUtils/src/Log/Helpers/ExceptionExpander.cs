using System;
using System.Text;

namespace CommonUtils.Log.Helpers
{
    /// <summary>
    /// Writes an exception out as text for the logs: type, message and stack of the exception and
    /// of each inner exception (each exception of an AggregateException).
    /// </summary>
    public static class ExceptionExpander
    {
        public static string Expand(Exception exception)
        {
            var sb = new StringBuilder();
            Expand(exception, sb, 0);
            return sb.ToString();
        }

        private static void Expand(Exception exception, StringBuilder sb, int level)
        {
            if (exception == null)
                return;
            sb.Append(new string(' ', level * 2)).Append(exception.GetType().FullName).Append(": ").AppendLine(exception.Message);
            if (exception.StackTrace != null)
                sb.AppendLine(exception.StackTrace);
            var aggregate = exception as AggregateException;
            if (aggregate != null)
            {
                foreach (var inner in aggregate.InnerExceptions)
                    Expand(inner, sb, level + 1);
            }
            else
                Expand(exception.InnerException, sb, level + 1);
        }
    }
}
