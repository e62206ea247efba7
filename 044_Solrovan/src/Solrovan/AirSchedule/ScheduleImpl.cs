/*
 * A schedule wrapper that limits XML, JSON, text export and closing to the main application
 * thread. Each override compares the current thread ID with the native main-thread ID before
 * calling ScheduleImplBase. It also holds a native user pointer, which the constructor requires.
 * Explicit disposal closes the schedule, and finalization only logs an error if a pointer is still
 * set.
 */
using Solrovan.Sys;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Solrovan.AirSchedule
{
	internal partial class ScheduleImpl : ScheduleImplBase
	{
		private unsafe I_USER* NotificationTarget;

		private unsafe ScheduleImpl(P_LIST* nsch, I_USER* user)
			: base(nsch)
		{
			// If the user check throws, the finally runs base.Dispose(true) before the exception
			// leaves the constructor. A null schedule pointer has already thrown in the base
			// constructor.
			bool a_ = false;
			try
			{
				if (user == null)
				{
					throw new DigiException("ScheduleImpl: Zero schedule user pointer!");
				}
				NotificationTarget = user;
				a_ = true;
			}
			finally
			{
				if (!a_)
				{
					base.Dispose(true);
				}
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Disposing explicitly from a thread other than the main one throws in CloseSchedule,
			// but the finally still runs base.Dispose(true).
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

		public override unsafe string GetAsXML()
		{
			// Throws DigiException unless the caller is on the thread whose ID sits in the native
			// main-thread export. Each override below repeats this check with the same message
			// before calling the base.
			if ((int)Module1.GetCurrentThreadId() != *(int*)Module1.__imp_MainThreadId)
			{
				throw new DigiException("OpenSchedule should be called in main application thread only!");
			}
			GC.KeepAlive(this);
			return base.GetAsXML();
		}

		public override unsafe string GetAsXMLSimple()
		{
			if ((int)Module1.GetCurrentThreadId() != *(int*)Module1.__imp_MainThreadId)
			{
				throw new DigiException("OpenSchedule should be called in main application thread only!");
			}
			GC.KeepAlive(this);
			return base.GetAsXMLSimple();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool SetByXML(string xml_xdr)
		{
			if ((int)Module1.GetCurrentThreadId() != *(int*)Module1.__imp_MainThreadId)
			{
				throw new DigiException("OpenSchedule should be called in main application thread only!");
			}
			GC.KeepAlive(this);
			return base.SetByXML(xml_xdr);
		}

		public override unsafe string GetAsJSON()
		{
			if ((int)Module1.GetCurrentThreadId() != *(int*)Module1.__imp_MainThreadId)
			{
				throw new DigiException("OpenSchedule should be called in main application thread only!");
			}
			GC.KeepAlive(this);
			return base.GetAsJSON();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool SaveAsTXT(string path)
		{
			if ((int)Module1.GetCurrentThreadId() != *(int*)Module1.__imp_MainThreadId)
			{
				throw new DigiException("OpenSchedule should be called in main application thread only!");
			}
			GC.KeepAlive(this);
			return base.SaveAsTXT(path);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool SetByJSON(string json_str)
		{
			if ((int)Module1.GetCurrentThreadId() != *(int*)Module1.__imp_MainThreadId)
			{
				throw new DigiException("OpenSchedule should be called in main application thread only!");
			}
			GC.KeepAlive(this);
			return base.SetByJSON(json_str);
		}

		private unsafe void CloseSchedule()
		{
			if ((int)Module1.GetCurrentThreadId() != *(int*)Module1.__imp_MainThreadId)
			{
				throw new DigiException("OpenSchedule should be called in main application thread only!");
			}
			// Because Dispose(true) reaches this method, disposing from another thread throws
			// before Close runs.
			Close();
		}

		private unsafe void ReportNotDisposed()
		{
			// Logs an error when either native pointer is still set at finalization. It closes
			// nothing itself.
			if (NativeSchedule != null || NotificationTarget != null)
			{
				DebugLog.DoDbgLog("ERR_MSG", "Self test", "Developer bug! Schedule was not disposed. Please, tell developers about it.", EVT_LOG_TYPE.ET_ERROR);
			}
			GC.KeepAlive(this);
		}
	}
}
