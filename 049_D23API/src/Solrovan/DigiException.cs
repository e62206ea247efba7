/*
 * Exceptions that write themselves to DebugLog when constructed, plus helpers that render an
 * exception chain and log an assertion. Because the logging happens in constructors,
 * DebugLog.Implementation has to be set before any of these is created or called.
 */
using System;
using Solrovan.Sys;

namespace Solrovan
{
		public class DigiException : Exception
		{
				public DigiException(string error_message)
						: base(error_message)
				{
						DebugLog.DoDbgLog("ERR_MSG", "EXCEPTION", error_message, EVT_LOG_TYPE.DL_NONE);
				}

				public DigiException(string error_message, Exception inner_exception)
						: base(error_message, inner_exception)
				{
						// Logs the whole chain, including the inner exception, rather than only
						// the message.
						string exceptionMessages = DigiException.ExceptionToString(this);
						DebugLog.DoDbgLog("ERR_MSG", "DigiException", exceptionMessages, EVT_LOG_TYPE.DL_NONE);
				}

				/* Текст ошибки включая все внутренние ошибки */
				public static string ExceptionToString(Exception exception)
				{
						if (exception == null)
								return "";

						string exceptionMessages = "";
						Exception current_exception = exception;
						// Walks the InnerException links; an exception with one inner exception
						// gives two message-and-stack blocks joined by the "+ + +" separator.
						while (current_exception != null)
						{
								if (!string.IsNullOrEmpty(exceptionMessages))
										exceptionMessages += "\n + + + \n";

								exceptionMessages += OneExceptionToString(current_exception);

								current_exception = current_exception.InnerException;
						}

						return exceptionMessages;
				}

				/* Текст ошибки одной ошибки */
				public static string OneExceptionToString(Exception exception)
				{
						return exception.Message + "\n" + exception.StackTrace;
				}

				public static void AssertAndLog(string comment, Exception exception)
				{
						if (comment == null)
								comment = "";

						string mess = exception == null
								? comment
								: comment + "\n" + ExceptionToString(exception);

						// Logs at error level, then raises a failed assertion through the
						// configured log.
						DebugLog.DoDbgLog("ERR_MSG", "ASSERTION", mess, EVT_LOG_TYPE.DL_ERROR);
						DebugLog.Assert(false, "ASSERTION", mess);
				}

				public static void AssertAndLog(string comment)
				{
						AssertAndLog(comment, null);
				}
		}

		public class DigiAssException : DigiException
		{
				public DigiAssException(string message)
						: base(message)
				{
						// The base constructor has already logged this message, so a
						// single-argument DigiAssException produces two log entries and an
						// assertion.
						DebugLog.DoDbgLog("ERR_MSG", "ASSERT", message, EVT_LOG_TYPE.DL_NONE);
						DebugLog.Assert(false, "ASSERT", message);
				}

				public DigiAssException(string error_message, Exception inner_exception)
						: base(error_message, inner_exception)
				{
				}
		}
}
