/*
 * Times a using block: LogMeter.Meter records a Stopwatch timestamp, and disposing it writes the
 * elapsed whole milliseconds at Debug level to the stream from SetDebugLogStream, if one is set.
 */
using System;
using System.Diagnostics;
using TORBEVIA.Core;

namespace NetHelpers.Unix
{
	internal struct Meter : IDisposable
	{
		private readonly IDebugLogStream _dbgStream;
		private readonly long _timeStamp;

		public Meter(IDebugLogStream stream)
		{
			_dbgStream = stream;
			_timeStamp = Stopwatch.GetTimestamp();
		}

		public void Dispose()
		{
			var duration =  (Stopwatch.GetTimestamp() - _timeStamp) * 1000 / Stopwatch.Frequency;
			_dbgStream?.Write(LogLevelEnum.Debug, $"Total={TimeSpan.FromMilliseconds(duration)}");
		}
	}
	
	public static class LogMeter
	{
	 	private static IDebugLogStream _dbgStream;

		public static IDisposable Meter => new Meter(_dbgStream);

		public static void SetDebugLogStream(IDebugLogStream stream) { _dbgStream = stream; }
	}
}
