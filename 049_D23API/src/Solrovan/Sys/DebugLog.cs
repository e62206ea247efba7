/*
 * Static facade that forwards every logging and assertion call to Implementation, which must be
 * assigned first, as D23Environment.Init does. LogDuration adds timing: it returns an object,
 * meant for a using block, that logs the block's run time only when it reaches the limit.
 */
using System;
using System.Diagnostics;

namespace Solrovan.Sys
{
		public static class DebugLog
		{
				public static IDebugLog Implementation = null;

				public static void DoDbgLog(string id, string sub_id, string data, EVT_LOG_TYPE event_log_type)
				{
						Implementation.DoDbgLog(id, sub_id, data, event_log_type);
				}

				/// <summary>
				/// Three-argument form: logged as plain text.
				/// </summary>
				public static void DoDbgLog(string id, string sub_id, string data)
				{
						DoDbgLog(id, sub_id, data, EVT_LOG_TYPE.DL_TEXT);
				}

				public static void Assert(bool condition, string message1, string message2)
				{
						Implementation.Assert(condition, message1, message2);
				}

				public static void EnableReleaseAssertion(bool enable)
				{
						Implementation.EnableReleaseAssertion(enable);
				}

				public static void Register(string id, string user_name, bool enabled = false)
				{
						Implementation.Register(id, user_name, enabled);
				}

				public static IDisposable LogDuration(string id, string sub_id, string data, EVT_LOG_TYPE event_log_type, TimeSpan limit)
				{
						return new LogTiming(id, sub_id, data, event_log_type, limit);
				}

				/// <summary>
				/// The stopwatch starts in the constructor, so the timing covers the span from
				/// LogDuration until Dispose.
				/// </summary>
				private class LogTiming : IDisposable
				{
						private string _id;
						private string _subId;
						private string _data;
						private EVT_LOG_TYPE _eventLogType;
						private TimeSpan _limit;
						private Stopwatch _timer = new Stopwatch();

						public LogTiming(string id, string sub_id, string data, EVT_LOG_TYPE event_log_type, TimeSpan limit)
						{
								_id = id;
								_subId = sub_id;
								_data = data;
								_eventLogType = event_log_type;
								_limit = limit;
								_timer.Start();
						}

						public void Dispose()
						{
								_timer.Stop();
								// Example: with a 200 ms limit, a 350 ms block logs
								// "duration:00:00:00.3500000; " followed by the data, and a 150 ms
								// block logs nothing; a zero limit logs every time.
								if (_timer.Elapsed >= _limit)
								{
										string data = "duration:" + _timer.Elapsed.ToString() + "; " + _data;
										DebugLog.DoDbgLog(_id, _subId, data, _eventLogType);
								}
						}
				}
		}
}	/* Solrovan.Sys */
