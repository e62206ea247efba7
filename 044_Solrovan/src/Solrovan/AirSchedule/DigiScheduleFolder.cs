/*
 * Wraps a native SCHEDULE record as a folder that opens its schedule for a given date from Path.
 * OpenSchedule returns a ScheduleImpl, which checks the calling thread, and OpenScheduleExclusive
 * returns a ScheduleImplExclusive, which does not. The caller should dispose what it gets, because
 * both types log an error when finalized without being disposed.
 */
using Solrovan.AirSchedule;
using Solrovan.Sys;
using System;

namespace Solrovan.AirSchedule
{
	internal class DigiScheduleFolder : DigiScheduleInfo, IScheduleFolder
	{
		public unsafe DigiScheduleFolder(SCHEDULE* src)
			: base(src)
		{
		}

		public virtual ISchedule OpenSchedule(System.DateTime date)
		{
			ScheduleImplBase scheduleImplBase = ScheduleImpl.OpenSchedule(Path, date);
			GC.KeepAlive(this);
			return (ISchedule)scheduleImplBase;
		}

		public virtual ISchedule OpenScheduleExclusive(System.DateTime date)
		{
			ScheduleImplBase scheduleImplBase = ScheduleImplExclusive.OpenSchedule(Path, date);
			GC.KeepAlive(this);
			return (ISchedule)scheduleImplBase;
		}
	}
}
