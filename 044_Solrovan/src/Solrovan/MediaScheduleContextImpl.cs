/*
 * Holds a block, a schedule date and a folder. It opens that date's schedule from the folder on
 * first request and caches it. Disposal disposes only the cached schedule; the block and folder
 * are left alone.
 */
using Solrovan.AirSchedule;
using System;
using System.Runtime.InteropServices;

namespace Solrovan
{
	internal class MediaScheduleContextImpl : IMediaScheduleContext
	{
		private IScheduleBlock _ContextBlock;

		private DateTime _ScheduleDate;

		private ISchedule _Schedule;

		private IScheduleFolder _ContextFolder;

		public MediaScheduleContextImpl(IScheduleBlock blk, DateTime sch_date, IScheduleFolder folder)
		{
			_ContextBlock = blk;
			_ScheduleDate = sch_date;
			_ContextFolder = folder;
		}

		public virtual IScheduleBlock ContextBlock
		{
			get
			{
				return _ContextBlock;
			}
		}

		public virtual ISchedule ContextSchedule
		{
			get
			{
				// With no folder this returns null and caches nothing. Otherwise the schedule
				// opened first is returned on every read until it is released, and the next read
				// then opens a new one.
				if (_ContextFolder == null)
				{
					return null;
				}
				if (_Schedule != null)
				{
					return _Schedule;
				}
				_Schedule = _ContextFolder.OpenSchedule(_ScheduleDate);
				GC.KeepAlive(this);
				return _Schedule;
			}
		}

		public virtual IScheduleFolder ContextScheduleFolder
		{
			get
			{
				return _ContextFolder;
			}
		}

		private void ReleaseSchedule()
		{
			// Clearing the field makes a repeated Dispose safe and lets ContextSchedule reopen the
			// schedule afterwards.
			if (_Schedule != null)
			{
				((IDisposable)_Schedule).Dispose();
				_Schedule = null;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseSchedule();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
