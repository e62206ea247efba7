/*
 * Two log helpers: ConsoleDebugLog writes each entry to standard error as "type @ id @ sub_id @
 * data", and D2LogStream binds a log to a stream name so callers log by level with format
 * arguments.
 */
using System;

namespace Solrovan.Sys
{
		public class ConsoleDebugLog : IDebugLog
		{
				public void DoDbgLog(string id, string sub_id, string data, EVT_LOG_TYPE event_log_type)
				{
						Console.Error.WriteLine("{0} @ {1} @ {2} @ {3}", event_log_type, id, sub_id, data);
				}

				public void Assert(bool condition, string message1, string message2)
				{
						if (condition)
								return;

						// Failed assertions print only after EnableReleaseAssertion(true); the
						// flag starts false, so by default they are silent.
						if (ReleaseAssertion == false)
								return;

						Console.Error.WriteLine("ASSERT: {0}, {1}\n*** Press any key ***", message1, message2);
				}

				public void EnableReleaseAssertion(bool enable)
				{
						ReleaseAssertion = enable;
				}

				/// <summary>
				/// Registration has no effect for console output.
				/// </summary>
				public void Register(string id, string user_name, bool enabled = false)
				{
				}

				private bool ReleaseAssertion = false;
		}

		public class D2LogStream
		{
				private IDebugLog _log;
				private string _stream;

				public D2LogStream(IDebugLog log, string name)
				{
						_log = log;
						_stream = name;
				}

				void Write(EVT_LOG_TYPE type, string subj, string body_fmt, params object[] args)
				{
						// Formatting is skipped when no arguments are given, so a body containing
						// braces passes through unchanged.
						if (args == null || args.Length == 0)
								_log.DoDbgLog(_stream, subj, body_fmt, type);
						else
								_log.DoDbgLog(_stream, subj, string.Format(body_fmt, args), type);
				}

				public void Log(string subj, string body_fmt, params object[] args)
				{
						Write(EVT_LOG_TYPE.DL_NONE, subj, body_fmt, args);
				}

				/// <summary>
				/// Each level method only chooses the EVT_LOG_TYPE that is passed on to Write.
				/// </summary>
				public void Info(string subj, string body_fmt = "", params object[] args)
				{
						Write(EVT_LOG_TYPE.DL_TEXT, subj, body_fmt, args);
				}

				public void Warning(string subj, string body_fmt, params object[] args)
				{
						Write(EVT_LOG_TYPE.DL_WARN, subj, body_fmt, args);
				}

				public void Error(string subj, string body_fmt, params object[] args)
				{
						Write(EVT_LOG_TYPE.DL_ERROR, subj, body_fmt, args);
				}
		}
}
