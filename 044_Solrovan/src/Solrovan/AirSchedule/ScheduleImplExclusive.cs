/*
 * A schedule wrapper with no thread check. Explicit disposal closes the schedule directly from any
 * thread, then runs base disposal in a finally. A finalized instance whose native pointer is still
 * set is logged as an error.
 */
using Solrovan.Sys;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Solrovan.AirSchedule
{
	internal partial class ScheduleImplExclusive : ScheduleImplBase
	{
		private unsafe ScheduleImplExclusive(P_LIST* nsch)
			: base(nsch)
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					CloseSchedule();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					ReportNotDisposed();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		private void CloseSchedule()
		{
			// Unlike ScheduleImpl.CloseSchedule, this runs Close without checking which thread is
			// calling.
			Close();
		}

		private unsafe void ReportNotDisposed()
		{
			if (NativeSchedule != null)
			{
				DebugLog.DoDbgLog("ERR_MSG", "Self test", "Developer bug! Schedule was not disposed. Please, tell developers about it.", EVT_LOG_TYPE.ET_ERROR);
			}
			GC.KeepAlive(this);
		}
	}
}
