/*
 * A media element that also carries schedule context: a block, a schedule date and a folder. Its
 * IMediaScheduleContext members forward to a MediaScheduleContextImpl that it owns. Explicit
 * disposal releases that context, which disposes any schedule it opened, and then disposes the
 * base element. Finalization skips the context.
 */
using Solrovan.AirSchedule;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Solrovan
{
	internal class MediaElemWithContext : MediaPElem, IMediaScheduleContext
	{
		private MediaScheduleContextImpl _ContextImpl;

		public unsafe MediaElemWithContext(P_ELEM* el, IScheduleBlock blk, DateTime sch_date, IScheduleFolder folder, [MarshalAs(UnmanagedType.U1)] bool destroy)
			: base(el, destroy)
		{
			// If building the context throws, the finally disposes the base element with true
			// before the exception leaves the constructor.
			bool constructed = false;
			try
			{
				_ContextImpl = new MediaScheduleContextImpl(blk, sch_date, folder);
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		public virtual IScheduleBlock ContextBlock
		{
			get
			{
				IScheduleBlock result = _ContextImpl.ContextBlock;
				GC.KeepAlive(this);
				return result;
			}
		}

		public virtual ISchedule ContextSchedule
		{
			get
			{
				ISchedule result = _ContextImpl.ContextSchedule;
				GC.KeepAlive(this);
				return result;
			}
		}

		public virtual IScheduleFolder ContextScheduleFolder
		{
			get
			{
				IScheduleFolder result = _ContextImpl.ContextScheduleFolder;
				GC.KeepAlive(this);
				return result;
			}
		}

		private void ReleaseContext()
		{
			// Setting the field to null after disposal makes a second Dispose call skip the
			// context.
			if (_ContextImpl != null)
			{
				((IDisposable)_ContextImpl).Dispose();
				_ContextImpl = null;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally runs base.Dispose(true) even if releasing the context throws. The
				// return in the try block does not skip it.
				try
				{
					ReleaseContext();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
